/*
 * Runs a seven-round place-value exercise: each round scatters objects that stand for the
 * thousands, hundreds, tens and ones of a random number, and the player types that number on an
 * on-screen keypad. InitGameVariables draws the seven numbers and the 27 scatter slots.
 * BuildSectionUI spawns the objects and the keypad for m_currentTest, and MouseActions and
 * MouseDown edit four TextMesh fields that hold the typed digits. Pressing Ok starts a chain of
 * iTween completion callbacks (OkRefresh, SetAlpha, StartLoopPetal, PetalMoveCentre, StartLine,
 * RemoveLines, MoveText, then SetTextColor or End), all steered by the shared m_status string; the
 * chain repeats from StartLoopPetal for each lower place. Finish reports success or failure, and
 * NewTest tears the round down and rebuilds it, reusing the saved layout when
 * m_currentTestIsCorrect is false.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Uses p_assetBundle, p_player, p_redo, p_statusBar, p_blocked, p_beaconMiddle and
/// p_defaultMaterial from SectionManager, and overrides its LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class PlaceValueConcepsPetalsBubbleSelectManager : SectionManager
{
    #region Private Variables
    /// <summary>
    /// Objects spawned for each place of the current number, one per unit of that digit: for 2304
    /// the thousand list holds 2, hundred 3, ten 0 and one 4. RemoveLines destroys and empties a
    /// list once its place has been checked.
    /// </summary>
    private List<GameObject> m_composeThousandArray = new List<GameObject>();
    private List<GameObject> m_composeHundredArray = new List<GameObject>();
    private List<GameObject> m_composeTenArray = new List<GameObject>();
    private List<GameObject> m_composeOneArray = new List<GameObject>();
    /// <summary>
    /// Keypad instance for this round; its Text child holds the four digit fields compared in
    /// MoveText, and its Purple child holds the keys and is hidden on Ok.
    /// </summary>
    private GameObject m_figureButton;
    private GameObject m_petalParent;
    private int m_currentTest;
    /// <summary>
    /// Number of rounds; it sizes m_randomPetal and is the denominator of the progress passed to
    /// the status bar in Finish.
    /// </summary>
    private int m_maxTest = 7;  //一共7题
    /// <summary>
    /// Slot taken by every spawned object, in spawn order (thousands, hundreds, tens, ones), kept
    /// so a redone or failed round rebuilds with the same layout. NewTest clears it only after a
    /// correct round.
    /// </summary>
    private List<Vector3> m_petalPos = new List<Vector3>();     //第一次摆放花瓣的位置
    /// <summary>
    /// Rotations in the same order but without thousands, which never get one, so its indices trail
    /// m_petalPos by the thousand count.
    /// </summary>
    private List<Vector3> m_petalRotation = new List<Vector3>();    //第一次摆花瓣的时候的角度
    /// <summary>
    /// True while the layout should be freshly randomized; a redo or a wrong answer sets it false,
    /// and only a match at the ones place sets it true again.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Place under check: "Thousand", "Hundred", "Ten" or "One". OkRefresh assigns it before any
    /// method that reads it runs, and SetTextColor steps it down one place at a time.
    /// </summary>
    private string m_status = "one";
    /// <summary>
    /// Master grid of 27 slots built once in InitGameVariables; BuildSectionUI works on a copy each
    /// round and removes slots as they are taken.
    /// </summary>
    private List<Vector3> m_PosArray = new List<Vector3>();     //花瓣盆位置
    /// <summary>
    /// StartLine points this at the current place's object list itself rather than a copy, so the
    /// two names refer to one list; m_lineEndPos holds one marker object per entry, paired by
    /// index.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// Lines that exist for the current frame; drawBundleLines destroys and rebuilds them every
    /// frame while m_isDrawLine is set.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Scratch endpoints and handle for each VectorLine built in drawBundleLines.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private VectorLine line;
    /// <summary>
    /// Clone of the keypad's Text group that shows the counted value for the place under check and
    /// then flies to the typed digit.
    /// </summary>
    private GameObject m_tipsText;
    /// <summary>
    /// Key currently held on a tablet; its Enter highlight stays on until the touch leaves it or is
    /// released.
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// Set in StartLine once markers exist and cleared in RemoveLines; it gates the per-frame
    /// drawing in Update.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// Blocks all input from the moment Ok is accepted until NewTest has rebuilt the round.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// The seven target numbers, one per round, indexed by m_currentTest.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// Digits typed so far; MouseDown never lets it pass m_maxFigureClickNum, and BuildSectionUI
    /// resets it to zero.
    /// </summary>
    private int m_figureClickNum;
    private int m_maxFigureClickNum;
    #endregion

    #region Prefabs
    /// <summary>
    /// Prefabs loaded in LoadAssetBundle: the keypad, one prefab per place (FlowerNursery for
    /// thousands, FlowerBind for hundreds, Flower for tens, PetalL for ones) and the background.
    /// </summary>
    private GameObject m_figureButtonPrefab;
    private GameObject m_flowerBindPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_petalLPrefab;
    private GameObject m_flowerNurseryPrefab;
    private GameObject m_BK;
    #endregion

    // Use this for initialization
    void Start()
    {
        base.BuildCommonUI();
        // Go find the asset bundle and load the prefabs we need
        LoadAssetBundle();
        // LoadAssetBundle must run first because InitGameVariables measures m_flowerBindPrefab and
        // reads m_BK; InitGameVariables must then precede BuildSectionUI, which reads
        // m_randomPetal and m_PosArray.
        InitGameVariables();
        // Round index starts at zero; only a correct round makes Finish advance it.
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // Update() is expensive, but we need constant updates for drawing in the arrows
        if (!p_blocked && m_isDrawLine)
        {
            // Lines are rebuilt each frame because their end markers are being moved by iTween in
            // StartLine; drawing pauses while p_blocked is set.
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }

    #region Section Initialization
    protected override void LoadAssetBundle()
    {
        // The font goes onto the loaded keypad prefab itself, so every instance made from it later
        // inherits it.
        Font tempFont = ResourceManager.Instance.defaultChineseFont;
        // Grab the base prefab
        m_figureButtonPrefab = p_assetBundle.LoadAsset("FigureButton") as GameObject;
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = tempFont;
        // A TextMesh draws its glyphs through its MeshRenderer's material, so each field also gets
        // the font's material to match the new font.
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = tempFont.material;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = tempFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = tempFont.material;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = tempFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = tempFont.material;
        m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().font = tempFont;
        m_figureButtonPrefab.transform.Find("Text").Find("TextThousand").GetComponent<MeshRenderer>().material = tempFont.material; 
        // Keypad keys sit under Purple as children named "0" to "9", each with its own Text child;
        // MouseDown also handles keys named Return and Ok that arrive through the same Purple
        // check.
        for (int i = 0; i < 10; i++)
        {
            m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = tempFont;
            m_figureButtonPrefab.transform.Find("Purple").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
        }
        m_petalLPrefab = p_assetBundle.LoadAsset("PetalL") as GameObject;
        m_flowerBindPrefab = p_assetBundle.LoadAsset("FlowerBind") as GameObject;
        m_flowerPrefab = p_assetBundle.LoadAsset("Flower") as GameObject;
        m_flowerNurseryPrefab = p_assetBundle.LoadAsset("FlowerNursery") as GameObject;
        m_BK = p_assetBundle.LoadAsset("BK") as GameObject;
    }

    protected override void InitGameVariables()
    {
        // Level is read once here; it decides both the number range and the digit cap.
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPetal = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            int sum = 0;
            if (m_currentLevel == 0)
            {
                // Level 0 gives 1 to 99, since Random.Range with ints excludes its upper bound.
                sum = UnityEngine.Random.Range(1, 100);
            }
            else if (m_currentLevel == 1)
            {
                // Level 1 builds three digits, each 0 to 9, giving 0 to 999.
                sum = UnityEngine.Random.Range(0, 10);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 starts with a leading digit of 1 or 2, giving 1000 to 2999.
                sum = UnityEngine.Random.Range(1, 3);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
            }
            else
            {
                // Level 3 starts with 0 to 4, giving 0 to 4999 before one place is zeroed below.
                sum = UnityEngine.Random.Range(0, 5);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
                sum = sum * 10 + UnityEngine.Random.Range(0, 10);
                // Picks one place to zero: j = 0 zeroes the ones, 1 the tens, 2 the hundreds, 3
                // the thousands. For 4567 with j = 1: 4500 + 7 = 4507; with j = 2: 4000 + 67 =
                // 4067.
                int j = UnityEngine.Random.Range(0, 4);
                if (j == 0)
                {
                    sum = (sum / 10) * 10;
                }
                else if (j == 1)
                {
                    sum = (sum / 100) * 100 + sum % 10;
                }
                else if (j == 2)
                {
                    sum = (sum / 1000) * 1000 + sum % 100;
                }
                else
                {
                    sum = sum % 1000;
                }
            }
            m_randomPetal[i] = sum;
            // Rejected draws are repeated by stepping i back. A draw is rejected when it is zero,
            // when it equals the previous number, or when its digit sum is above 27. The digit sum
            // is the number of objects placed. For example, 2999 gives 2+9+9+9 = 29 and is
            // redrawn.
            if ((sum == 0) || ((i > 0) && m_randomPetal[i - 1] == m_randomPetal[i] ||
                (sum / 1000 + (sum % 1000) / 100 + (sum % 100 / 10) + sum % 10) > 27))
            {
                i--;
            }
        }

        // Digit cap per level: 2 for level 0, 3 for level 1, and 4 for level 2 and above, the most
        // digits each level's numbers can have.
        if (m_currentLevel < 1)
        {
            m_maxFigureClickNum = 2;
        }
        else if (m_currentLevel < 2)
        {
            m_maxFigureClickNum = 3;
        }
        else
        {
            m_maxFigureClickNum = 4;
        }

        // Builds 4 rows of 7 slots starting at (-7, 2.5). Columns step right by 5/3 of the
        // FlowerBind width plus 0.1, and rows step down by 5/3 of that width. Column 0 of the last
        // row is skipped, leaving 7 + 7 + 7 + 6 = 27 slots, which is the digit-sum limit enforced
        // above.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                if (i == 3 && j == 0)
                {
                    // Advances j so the last row starts at column 1.
                    j++;
                }
                m_PosArray.Add(new Vector3((-7f + (j * 0.1f + j * (m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3 * 5f))), 2.5f - i * m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3 * 5f, 0));
            }
        }
        //主界面切换为ROI BK
        m_currentTestIsCorrect = true;
        // Replaces the sprite on the scene object named Background with the BK prefab's sprite;
        // the scene must contain that object.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // Empty holder object; OkRefresh and NewTest destroy it.
        m_petalParent = new GameObject("Parent");
        m_figureButton = Instantiate(m_figureButtonPrefab);
        GameObject tempObj;
        // Working copy of the grid, so slots can be removed as they are taken without touching the
        // master list.
        List<Vector3> temp = new List<Vector3>();
        for (int i = 0; i < m_PosArray.Count; i++)
        {
            temp.Add(m_PosArray[i]);
        }
        // Thousands digit: one FlowerNursery per unit at half scale, e.g. 2 for 2304.
        for (int i = 0; i < m_randomPetal[m_currentTest] / 1000; i++)
        {
            tempObj = Instantiate(m_flowerNurseryPrefab);
            tempObj.transform.Find("Colour").gameObject.SetActive(true);
            tempObj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            if (m_currentTestIsCorrect)
            {
                // Random.Range(0, Count) returns 0 to Count-1, and the chosen slot is removed, so
                // every object gets a distinct slot. A digit sum of at most 27 means the copy
                // never runs out.
                int ran = UnityEngine.Random.Range(0, temp.Count);
                tempObj.transform.position = temp[ran];
                m_petalPos.Add(temp[ran]);
                temp.Remove(temp[ran]);
            }
            else
            {
                // Replay path: takes the position saved at the same spawn index.
                tempObj.transform.position = m_petalPos[i];
            }
            m_composeThousandArray.Add(tempObj);
        }
        // Hundreds digit: FlowerBind objects tilted up to 30 degrees either way, with their
        // BoxCollider2D and OnMouseAction removed.
        for (int i = 0; i < m_randomPetal[m_currentTest] % 1000 / 100; i++)
        {
            tempObj = Instantiate(m_flowerBindPrefab);
            Destroy(tempObj.GetComponent<BoxCollider2D>());
            Destroy(tempObj.GetComponent<OnMouseAction>());
            tempObj.transform.Find("Colour").gameObject.SetActive(true);
            tempObj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            if (m_currentTestIsCorrect)
            {
                int ran = UnityEngine.Random.Range(0, temp.Count);
                tempObj.transform.position = temp[ran];
                tempObj.transform.eulerAngles = new Vector3(0, 0,
                    UnityEngine.Random.Range(-30f, 30f));
                m_petalRotation.Add(tempObj.transform.eulerAngles);
                m_petalPos.Add(temp[ran]);
                temp.Remove(temp[ran]);

            }
            else
            {
                // The position index is offset by the thousands already placed, but the rotation
                // index is not, because thousands record no rotation. For 1234, hundred i = 1
                // reads position 2 and rotation 1.
                tempObj.transform.position = m_petalPos[i + m_composeThousandArray.Count];
                tempObj.transform.eulerAngles = m_petalRotation[i];
            }
            m_composeHundredArray.Add(tempObj);
        }
        // Tens digit: Flower objects tilted up to 90 degrees either way.
        for (int i = 0; i < m_randomPetal[m_currentTest] % 100 / 10; i++)
        {
            tempObj = Instantiate(m_flowerPrefab);
            Destroy(tempObj.GetComponent<BoxCollider2D>());
            Destroy(tempObj.GetComponent<OnMouseAction>());
            tempObj.transform.Find("Colour").gameObject.SetActive(true);
            tempObj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            if (m_currentTestIsCorrect)
            {
                int ran = UnityEngine.Random.Range(0, temp.Count);
                tempObj.transform.position = temp[ran];
                tempObj.transform.eulerAngles = new Vector3(0, 0,
                    UnityEngine.Random.Range(-90f, 90f));
                m_petalRotation.Add(tempObj.transform.eulerAngles);
                m_petalPos.Add(temp[ran]);
                temp.Remove(temp[ran]);

            }
            else
            {
                tempObj.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeThousandArray.Count];
                // The rotation index skips only the hundreds; the position index skips hundreds
                // and thousands.
                tempObj.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count];
            }
            m_composeTenArray.Add(tempObj);
        }
        // Ones digit: PetalL objects tilted up to 90 degrees either way.
        for (int i = 0; i < m_randomPetal[m_currentTest] % 10; i++)
        {
            tempObj = Instantiate(m_petalLPrefab);
            Destroy(tempObj.GetComponent<BoxCollider2D>());
            Destroy(tempObj.GetComponent<OnMouseAction>());
            tempObj.transform.Find("Colour").gameObject.SetActive(true);
            tempObj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            if (m_currentTestIsCorrect)
            {
                int ran = UnityEngine.Random.Range(0, temp.Count);
                tempObj.transform.position = temp[ran];
                tempObj.transform.eulerAngles = new Vector3(0, 0,
                    UnityEngine.Random.Range(-90f, 90f));
                m_petalRotation.Add(tempObj.transform.eulerAngles);
                m_petalPos.Add(temp[ran]);
                temp.Remove(temp[ran]);

            }
            else
            {
                // For 1234 the last one (i = 3) reads position 3 + 2 + 3 + 1 = 9 and rotation 3 +
                // 2 + 3 = 8, the final entries of each list.
                tempObj.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeTenArray.Count + m_composeThousandArray.Count];
                tempObj.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count + m_composeTenArray.Count];
            }
            m_composeOneArray.Add(tempObj);
        }
        // The new keypad starts with no digits typed.
        m_figureClickNum = 0;
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        p_player.transform.position = new Vector3(-7f, -4.5f, 0);
    }
    #endregion

    #region Interaction
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored from Ok until NewTest, so neither keypad presses nor redo can
        // disturb the check chain.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender,eventString);
        // p_blocked stops any further handling, redo included.
        if (p_blocked)
        {
            return;
        }
        // Redo on press rebuilds the round with the saved layout.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        //状态栏部分直接返回 
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Status bar objects never reach the keypad handling below.
            return;
        }
        //如果父物体是Purple（设置按钮）
        if (sender.transform.parent != null && sender.transform.parent.name == "Purple")
        {
            //iPad下
            if (ResourceManager.Instance.isTablet)
            {
                // On tablets a key acts on release: down highlights and remembers it, exit cancels
                // only when the touch leaves that same key, and up hands the remembered key to
                // MouseDown.
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("Enter").gameObject.SetActive(false);
                    }
                    m_iosClickObj = sender;
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
                if (eventString == "exit")
                {
                    if (m_iosClickObj && m_iosClickObj == sender)
                    {
                        m_iosClickObj.transform.Find("Enter").gameObject.SetActive(false);
                        m_iosClickObj = null;
                    }
                }
                if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("Enter").gameObject.SetActive(false);
                        MouseDown(m_iosClickObj);
                    }
                }
            }
            else
            {
                // With a mouse, hovering toggles the Enter highlight and the key acts on press.
                if (eventString == "enter")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);

                }
                if (eventString == "exit")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                }
                if (eventString == "down")
                {
                    // m_figureClickNum never passes m_maxFigureClickNum, so this test passes for
                    // every key and Return and Ok stay usable at the cap; MouseDown applies the
                    // real digit limit.
                    if (m_figureClickNum <= m_maxFigureClickNum)
                    {
                        MouseDown(sender);
                    }
                }
            }
        }
    }

    /// <summary>
    /// TextThousand, TextHundred, TextTen and TextOne act as a right-aligned display that shifts
    /// left on each digit and right on Return, while m_figureClickNum counts the digits shown.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        //如果点击的是退格按钮
        if (sender.name == "Return")
        {
            // Return with no digits typed does nothing.
            if (m_figureClickNum > 0)
            {
                m_figureClickNum--;
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
                // TextThousand holds its digit followed by a comma and a space, e.g. "1, ", so
                // only the part before the comma moves back. With "1, ", "2", "3", "4" shown,
                // Return leaves "", "1", "2", "3".
                if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty)
                {
                    string[] tempStr = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text.Split(',');
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = tempStr[0];
                }
                else
                {
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text;
                }
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            }
        }

        //如果点击的是Ok
        else if (sender.name == "Ok")
        {
            // Ok with nothing typed is ignored.
            if (m_figureClickNum > 0)
            {
                m_duringAnimation = true;
                m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
                // Empty places that the number actually has are filled with zero, giving MoveText
                // something to compare. For target 305 typed as 35, TextHundred becomes "0" and
                // the check fails at the hundreds.
                if (m_composeThousandArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = "0,";
                }
                if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
                }
                if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
                }
                // Slides the typed number to x = 0 over 0.5 s; OkRefresh runs when that tween
                // finishes.
                iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f, "oncomplete", "OkRefresh", "onCompleteTarget", this.gameObject));
            }

        }
        else
        {
            if (m_figureClickNum < m_maxFigureClickNum)
            {
                // A leading zero is refused, so the first digit is 1 to 9.
                if (m_figureClickNum == 0)
                {
                    if (sender.name == "0")
                    {
                        return;
                    }
                }
                m_figureClickNum++;
                // Shift left: TextThousand takes TextHundred's digit plus ", ", each lower field
                // takes the next lower one, and TextOne takes the pressed key's name. Typing 1, 2,
                // 3, 4 ends with "1, ", "2", "3", "4".
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
                if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text + ", ";
                }
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
            }
        }
    }
    #endregion

    #region Data Recording
    #endregion

    #region Game Logic

    /// <summary>
    /// Tears down every object of the round and rebuilds it from m_randomPetal[m_currentTest].
    /// </summary>
    protected override void NewTest()
    {
        if (m_tipsText)
        {
            Destroy(m_tipsText);
        }
        if (m_petalParent)
        {
            Destroy(m_petalParent);
        }
        if (m_figureButton)
        {
            Destroy(m_figureButton);
        }
        for (int i = 0; i < m_composeHundredArray.Count; i++)
        {
            Destroy(m_composeHundredArray[i]);
        }
        for (int i = 0; i < m_composeTenArray.Count; i++)
        {
            Destroy(m_composeTenArray[i]);
        }
        for (int i = 0; i < m_composeOneArray.Count; i++)
        {
            Destroy(m_composeOneArray[i]);
        }
        for (int i = 0; i < m_composeThousandArray.Count; i++)
        {
            Destroy(m_composeThousandArray[i]);
        }
        // After a redo or a wrong answer the saved layout is kept so BuildSectionUI replays it;
        // after success new slots are drawn.
        if (m_currentTestIsCorrect)
        {
            m_petalPos.Clear();
            m_petalRotation.Clear();
        }
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        m_composeThousandArray.Clear();
        BuildSectionUI();
        // Input reopens only once the new keypad and objects exist.
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // Flags the round for replay so the same positions and rotations are reused.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void Finish()
    {
        // Only a correct round advances m_currentTest, so a failed round's number stays current.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // After the third correct round the progress is 3 / 7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }

    }

    private void OkRefresh()
    {
        // The check starts at the highest place the player filled, by typing or by Ok's
        // zero-filling, not at the number's own highest place. Typing 123 for target 45 starts at
        // Hundred, where no objects exist, so the counted 0 fails against the typed 1.
        if (m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text != string.Empty)
        {
            m_status = "Thousand";
        }
        else if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
        {
            m_status = "Hundred";
        }
        else if (m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text != string.Empty)
        {
            m_status = "Ten";
        }
        else
        {
            m_status = "One";
        }
        Destroy(m_petalParent);
        SetAlpha();
    }

    /// <summary>
    /// Called once per Ok: places below the one under check go to half alpha and that place to full
    /// alpha, so only the group being counted stands out. Thousands are left as spawned, and the
    /// One case changes nothing here.
    /// </summary>
    private void SetAlpha()
    {
        if (m_status == "Thousand")
        {
            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Hundred")
        {
            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Ten")
        {
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }

        //一个个花瓣从花苞移动到中间，并且改变大小
        StartLoopPetal();
    }

    /// <summary>
    /// 把同种类型的花瓣从各自位置移动到中间
    /// </summary>
    private void StartLoopPetal()
    {
        // Entry for each place, reached from SetAlpha for the first one and from SetTextColor's
        // 0.5 s delay for each lower one; it restores the place to full alpha and gathers it at
        // the centre.
        if (m_status == "Thousand")
        {
            if (m_composeThousandArray.Count > 0)
            {
                // Thousands are spaced by their own width plus 0.2; the 1.5 fallback applies only
                // to an empty list, where nothing moves.
                PetalMoveCentre(m_composeThousandArray, m_composeThousandArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x + 0.2f);
            }
            else
            {
                PetalMoveCentre(m_composeThousandArray, 1.5f);
            }
        }
        else if (m_status == "Hundred")
        {
            for (int i = 0; i < m_composeHundredArray.Count; i++)
            {
                m_composeHundredArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeHundredArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            PetalMoveCentre(m_composeHundredArray, 1.5f);

        }
        else if (m_status == "Ten")
        {
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            PetalMoveCentre(m_composeTenArray, 1.4f);
        }
        else if (m_status == "One")
        {
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            PetalMoveCentre(m_composeOneArray, 0.7f);
        }
    }

    /// <summary>
    /// 花瓣从花苞移动到中间
    /// </summary>
    /// <param name="temp"></param>
    /// <param name="distance"></param>
    private void PetalMoveCentre(List<GameObject> temp, float distance)
    {
        // Centres the row on x = 0: the first x is -(n-1)·d/2, then steps of d. For 3 hundreds at
        // 1.5 the x values are -1.5, 0 and 1.5. With no objects the loop is skipped and only the
        // delay below runs.
        float tempFirst = -(temp.Count - 1) * distance / 2f;
        for (int i = 0; i < temp.Count; i++)
        {
            if (m_status == "Hundred")
            {
                // Only hundreds shrink, to 0.32 from the 0.4 they were spawned at.
                iTween.ScaleTo(temp[i], iTween.Hash("x", 0.32f, "y", 0.32f, "easeType", "linear", "time", .5f));
            }
            iTween.MoveTo(temp[i], iTween.Hash("x", tempFirst + i * distance, "y", 0, "easeType", "linear", "time", .5f));
            // Rotations straighten over the same 0.5 s as the move.
            iTween.RotateTo(temp[i], iTween.Hash("z", 0, "easeType", "linear", "time", .5f));
        }
        //添加这个目的是为了让它延时执行
        iTween.MoveTo(this.gameObject, iTween.Hash("time", .5f, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// 如果花苞没有花瓣则不绘制线段
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartLine()
    {
        // Each branch clones the keypad's Text group at y = 2, writes the count for this place
        // with zeros below it and blanks above, and hides those fields at alpha 0 until they are
        // revealed. For 3 tens it shows "", "", "3", "0".
        if (m_status == "Thousand")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            // The thousand count gets the same ", " suffix that typing adds, so MoveText's string
            // comparison can match.
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = m_composeThousandArray.Count.ToString() + ", ";
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            //画当前百花盆里的花朵和十花盆的花北位置的线
            m_lineStartPos = m_composeThousandArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                float X1 = 0;
                float Y1 = 0;
                // Each marker starts half an object's height above it, the same offset
                // drawBundleLines adds to the start point, so every line begins at zero length.
                Y1 = m_composeThousandArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
                tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0);
                //上面画的是从百往上画的线
                m_lineEndPos.Add(tp);
            }
        }
        if (m_status == "Hundred")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            //画当前百花盆里的花朵和十花盆的花北位置的线
            m_lineStartPos = m_composeHundredArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                float Y1 = 0;
                Y1 = m_composeHundredArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
                tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x, m_lineStartPos[i].transform.position.y + Y1, 0);
                //上面画的是从百往上画的线
                m_lineEndPos.Add(tp);
            }
        }
        if (m_status == "Ten")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            //画当前百花盆里的花朵和十花盆的花北位置的线
            m_lineStartPos = m_composeTenArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                // Tens use no offset on either end, so these lines also start at zero length.
                tp.transform.position = m_lineStartPos[i].transform.position;
                //上面画的是从百往上画的线
                m_lineEndPos.Add(tp);
            }
        }
        if (m_status == "One")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            //画当前百花盆里的花朵和十花盆的花北位置的线
            m_lineStartPos = m_composeOneArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                float X1 = 0;
                float Y1 = 0;
                // Ones use a full object height, matching the offset drawBundleLines gives them.
                Y1 = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y;
                //将X1,Y1设置为花瓣的中心线
                tp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x + X1, m_lineStartPos[i].transform.position.y + Y1, 0);
                //上面画的是从百往上画的线
                m_lineEndPos.Add(tp);
            }
        }
        //判断有没有花瓣
        if (m_lineEndPos.Count > 0)
        {
            //启用画线部分
            m_isDrawLine = true;
            // Markers fly over 0.8 s to 0.5 below the tip text: to TextOne shifted 0.15 left for
            // ones, and to TextTen for every other place. Update redraws the lines as the markers
            // move.
            for (int i = 0; i < m_lineEndPos.Count; i++)
            {
                if (m_status == "One")
                {
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x - 0.15f, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", .8f));
                }
                else
                {
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", .8f));
                }
            }
            // The digits are revealed 0.5 s in, while the markers are still moving.
            yield return new WaitForSeconds(0.5f);

        }
        // When this place has no objects, the drawing and its wait are skipped and the count 0
        // appears at once.
        if (m_status == "Thousand")
        {
            // The place under check turns opaque blue and the lower zeros turn the same blue at
            // alpha 127 of 255.
            m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 255);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 127);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 127);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 127);
        }
        if (m_status == "Hundred")
        {
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 255);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 127);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 127);
        }
        if (m_status == "Ten")
        {
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 255);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 127);
        }
        if (m_status == "One")
        {
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(0X07, 0X78, 0XE5, 255);
        }
        // Holds the result on screen for 1 s before the lines and objects are removed.
        yield return new WaitForSeconds(1f);

        RemoveLines();
    }

    private void RemoveLines()
    {
        // Stops Update from redrawing before the lines are destroyed.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);

        ListLines.Clear();
        // Destroys the checked place's objects and their markers pair by pair; the counts match
        // because StartLine made one marker per object.
        switch (m_status)
        {
            case "Thousand":
                for (int i = 0; i < m_composeThousandArray.Count; i++)
                {
                    Destroy(m_composeThousandArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeThousandArray.Clear();

                break;
            case "Hundred":
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    Destroy(m_composeHundredArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeHundredArray.Clear();

                break;
            case "Ten":
                for (int i = 0; i < m_composeTenArray.Count; i++)
                {
                    Destroy(m_composeTenArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeTenArray.Clear();

                break;
            case "One":
                for (int i = 0; i < m_composeOneArray.Count; i++)
                {
                    Destroy(m_composeOneArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeOneArray.Clear();

                break;
        }
        // m_lineStartPos is the place list itself, so this clear acts on the list already emptied
        // above.
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        // Drops the tip text to 0.8 below the typed number over 0.5 s, then MoveText compares the
        // two.
        iTween.MoveTo(m_tipsText, iTween.Hash("y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f, "easeType", "linear", "time", .5f, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
    }

    private void MoveText()
    {
        // Compares counted and typed text for the current place as plain strings. A match lifts
        // that digit onto the typed one over 0.2 s and continues in SetTextColor. A mismatch turns
        // the counted digits red, puts p_beaconMiddle under that place's digit and drops the tip
        // text to y = -5 before End.
        switch (m_status)
        {
            case "Thousand":
                // A zero-filled "0," from Ok never equals a counted value, which always ends in ",
                // ", so that case fails here.
                if (m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextThousand").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextThousand").transform.position.y, "easeType", "linear", "time", .2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextThousand").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextThousand").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", .5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "Hundred":
                if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y, "easeType", "linear", "time", .2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextHundred").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", .5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "Ten":
                if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y, "easeType", "linear", "time", .2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextTen").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", .5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "One":
                if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y, "easeType", "linear", "time", .2f, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    p_beaconMiddle.transform.position = new Vector3(m_tipsText.transform.Find("TextOne").position.x, 0, 0);
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5, "easeType", "linear", "time", .5f, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
        }
    }

    private void End()
    {
        // Marks failure so Finish reports it and NewTest keeps the layout for the retry.
        m_currentTestIsCorrect = false;
        Finish();
    }

    private void SetTextColor()
    {
        // Turns the matched typed digit dark green, removes the tip text, steps m_status down one
        // place and restarts StartLoopPetal after a 0.5 s delay. A match at One ends the round as
        // correct; starting at Thousand, the chain runs four times.
        switch (m_status)
        {
            case "Thousand":
                m_figureButton.transform.Find("Text").Find("TextThousand").GetComponent<TextMesh>().color = new Color(0, .5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Hundred";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", .5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "Hundred":
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, .5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Ten";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", .5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "Ten":
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0, .5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "One";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", .5f, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "One":
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0, .5f, 0, 1);
                Destroy(m_tipsText);
                m_currentTestIsCorrect = true;
                Finish();
                break;
        }
    }

    /// <summary>
    /// 画数字和字母之间的线条的具体方法,将两个数组中的数据对应起来用VectorLine类画出线条
    /// </summary>
    /// <param name="tempStart">Temp start.</param>
    /// <param name="tempEnd">Temp end.</param>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Every call throws away all lines and builds one new line per index pair from the current
        // object and marker positions.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        float X = 0;
        float Y = 0;
        // Ones start a full object height up, thousands and hundreds half a height, and tens at
        // the object itself, matching each marker's starting offset from StartLine.
        if (m_status == "One" && m_composeOneArray.Count > 0)
        {
            Y = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y;
        }
        float X1 = 0;
        float Y1 = 0;
        if (m_status == "Thousand")
        {
            Y1 = m_composeThousandArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
        }
        if (m_status == "Hundred")
        {
            Y1 = m_composeHundredArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
        }
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + X + X1, tempStart[i].transform.position.y + Y + Y1);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
            // A 0.05-wide line using the inherited default material, in the same blue as the
            // revealed digits.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(0X07, 0X78, 0XE5, 255));
            line.Draw();
            ListLines.Add(line);
        }

        //在线条画好之后再对层级做判断，如果还是原来的层级则把vector画布提到最上层
        if (GameObject.Find("VectorCanvas"))
        {
            // If the VectorCanvas that holds the lines sorts below 15, it is switched to world
            // space at order 15; once raised, later calls leave it alone.
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                GameObject tempObj = GameObject.Find("VectorCanvas");
                tempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                tempObj.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }

    #endregion

    #region Instruction
    #endregion
}
