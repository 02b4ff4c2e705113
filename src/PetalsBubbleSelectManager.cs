/*
 * Runs a place-value counting exercise. Each test shows a random number as pieces: FlowerBind
 * bundles for hundreds, Flower pieces for tens and PetalL petals for ones. The player types the
 * number on a keypad. InitGameVariables picks the answers and a grid of slots, and BuildSectionUI
 * scatters the pieces over that grid. MouseActions and MouseDown collect digits until Ok starts a
 * chain of iTween completion callbacks. For each place, from the highest entered place down, the
 * chain runs OkRefresh or SetTextColor, then StartLoopPetal, PetalMoveCentre, StartLine,
 * RemoveLines and MoveText, with the m_status string carrying the current place between steps.
 * Update redraws the connecting lines every frame while m_isDrawLine is set, and a failed test
 * keeps its saved layout so that NewTest rebuilds the same picture.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System.Linq;

public class PetalsBubbleSelectManager : SectionManager
{
    /// <summary>
    /// Pieces for each place of the current number, filled by BuildSectionUI in hundreds, tens,
    /// ones order. RemoveLines destroys and empties a list once its place has been checked.
    /// </summary>
    private List<GameObject> m_composeHundredArray = new List<GameObject>();
    private List<GameObject> m_composeTenArray = new List<GameObject>();
    private List<GameObject> m_composeOneArray = new List<GameObject>();
    private GameObject m_figureButton;
    private GameObject m_petalParent;
    private GameObject m_tipsText;
    private GameObject m_clickObj;
    /// <summary>
    /// Index into m_randomPetal of the test on screen; only Finish advances it, and only after a
    /// correct answer.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;
    /// <summary>
    /// Outcome of the last finished test, and also a layout switch: true makes BuildSectionUI pick
    /// fresh random slots, false makes it reuse m_petalPos and m_petalRotation.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when Ok starts the check animation and cleared at the end of NewTest; while it is set,
    /// MouseActions drops every event.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// One answer per test, between 1 and 99 on level 0 and between 1 and 999 otherwise, never
    /// equal to the entry just before it.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// Digits entered so far; MouseDown keeps it between 0 and m_maxFigureClickNum.
    /// </summary>
    private int m_figureClickNum;
    private int m_maxFigureClickNum;
    /// <summary>
    /// Position and rotation of each piece in build order (hundreds, then tens, then ones), so a
    /// failed test can be rebuilt exactly.
    /// </summary>
    private List<Vector3> m_petalPos = new List<Vector3>();
    private List<Vector3> m_petalRotation = new List<Vector3>();
    private bool m_isDrawLine;
    /// <summary>
    /// OkRefresh sets this to "Hundred", "Ten" or "One" before any step of the check chain reads
    /// it; every later step branches on it.
    /// </summary>
    private string m_status = "one";
    /// <summary>
    /// Candidate slots for pieces: 27 grid points, exactly enough for the largest possible count of
    /// 9 + 9 + 9.
    /// </summary>
    private List<Vector3> m_PosArray = new List<Vector3>();
    /// <summary>
    /// Pieces and moving end markers that each line joins; index i of one list pairs with index i
    /// of the other.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    /// <summary>
    /// Lines drawn in the current frame; drawBundleLines and RemoveLines destroy them.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Two-point buffer refilled for each line's start and end.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private GameObject m_figureButtonPrefab;
    private GameObject m_flowerBindPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_petalLPrefab;
    private GameObject m_BKPrefab;
    private VectorLine line;
    #region PUBLIC METHODS

    // Use this for initialization
    void Start()
    {
        // Order matters: InitGameVariables measures m_flowerBindPrefab, so LoadAssetBundle must
        // run first. BuildSectionUI needs the answers, the slots and the prefabs, so it runs last.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    void Update()
    {
        if (!p_blocked)
        {
            // Redrawing every frame lets the lines follow the end markers while iTween moves them.
            if (m_isDrawLine)
            {
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
        }
    }
    #endregion

    #region PROTECTED METHODS

    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FigureButton");
        // The font and its material are set on the loaded prefab itself, so every later
        // Instantiate of it, and every clone of its Text group in StartLine, already uses that
        // font.
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().font = font;
        m_figureButtonPrefab.transform.Find("Text").Find("TextOne").GetComponent<MeshRenderer>().material = font.material;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().font = font;
        m_figureButtonPrefab.transform.Find("Text").Find("TextTen").GetComponent<MeshRenderer>().material = font.material;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().font = font;
        m_figureButtonPrefab.transform.Find("Text").Find("TextHundred").GetComponent<MeshRenderer>().material = font.material;
        // Keypad keys are children of Purple named "0" to "9"; MouseDown uses those names as the
        // typed digit.
        for (int i = 0; i < 10; ++i)
        {
            m_figureButtonPrefab.transform.Find("Purple").Find("" + i).Find("Text").GetComponent<TextMesh>().font = font;
            m_figureButtonPrefab.transform.Find("Purple").Find("" + i).Find("Text").GetComponent<MeshRenderer>().material = font.material;
        }
        m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPetal = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; ++i)
        {
            int temp = 0;
            // Level 0: two random digits, giving 0 to 99.
            if (m_currentLevel == 0)
            {
                temp = UnityEngine.Random.Range(0, 10);
                temp = temp * 10 + UnityEngine.Random.Range(0, 10);
            }
            else if (m_currentLevel == 1)
            {
                temp = UnityEngine.Random.Range(0, 10);
                temp = temp * 10 + UnityEngine.Random.Range(0, 10);
                temp = temp * 10 + UnityEngine.Random.Range(0, 10);
            }
            else
            {
                // Any other level: a three-digit value with one place forced to zero. For example,
                // 457 becomes 450, 407 or 57 when temp2 is 0, 1 or 2.
                temp = UnityEngine.Random.Range(0, 10);
                temp = temp * 10 + UnityEngine.Random.Range(0, 10);
                temp = temp * 10 + UnityEngine.Random.Range(0, 10);
                int temp2 = UnityEngine.Random.Range(0, 3);
                if (temp2 == 0)
                {
                    temp = (temp / 10) * 10;
                }
                else if (temp2 == 1)
                {
                    temp = (temp / 100) * 100 + temp % 10;
                }
                else
                {
                    temp = temp % 100;
                }
            }
            m_randomPetal[i] = temp;
            // A zero, or a repeat of the previous answer, is redrawn by stepping i back. Only
            // neighbours are compared, so a value can still recur further down the list.
            if (temp == 0 || (i > 0 && m_randomPetal[i - 1] == m_randomPetal[i]))
            {
                i -= 1;
            }
        }
        // Digit cap for the keypad: 2 on level 0 and 3 otherwise, matching the most digits an
        // answer can have on that level.
        if (m_currentLevel < 1)
        {
            m_maxFigureClickNum = 2;
        }
        else
        {
            m_maxFigureClickNum = 3;
        }
        // Builds 4 rows of 7 slots from x = -7 and y = 2.5. Rows and columns are spaced by five
        // thirds of a FlowerBind width, with 0.1 added per column.
        for (int j = 0; j < 4; ++j)
        {
            for (int i = 0; i < 7; ++i)
            {
                // Skips the first slot of the bottom row, leaving that corner empty and giving 27
                // slots.
                if (j == 3 & i == 0)
                {
                    ++i;
                }
                m_PosArray.Add(new Vector3(-7f + (i * 0.1f + i * (m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3 * 5)), 2.5f - j * (m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x / 3 * 5), 0));
            }
        }
        // Starts true so the first BuildSectionUI chooses a fresh random layout.
        m_currentTestIsCorrect = true;
        // The scene's Background sprite is replaced with the bundle's BK sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }

    // Build scene based on game logic
    protected override void BuildSectionUI()
    {
        // Empty holder object, later destroyed by OkRefresh and NewTest.
        m_petalParent = new GameObject("Parent");
        m_figureButton = Instantiate(m_figureButtonPrefab);
        GameObject flower;
        // Working copy of the slots. Each used slot is removed, so no two pieces share one.
        List<Vector3> tempArray = new List<Vector3>();
        for (int i = 0; i < m_PosArray.Count; ++i)
        {
            tempArray.Add(m_PosArray[i]);
        }
        // The hundreds digit sets the count of FlowerBind pieces. For 235 this gives 2 bundles,
        // then 3 Flower pieces and 5 PetalL pieces in the loops below.
        for (int i = 0; i < m_randomPetal[m_currentTest] / 100; ++i)
        {
            flower = Instantiate(m_flowerBindPrefab);
            // Removing the collider and the mouse handler stops the pieces from reacting to input.
            Destroy(flower.GetComponent<BoxCollider2D>());
            Destroy(flower.GetComponent<OnMouseAction>());
            flower.transform.Find("Colour").gameObject.SetActive(true);
            flower.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            if (m_currentTestIsCorrect)
            {
                // Random free slot and a random tilt between -90 and 90 degrees, both saved for a
                // possible rebuild.
                int tempPos = UnityEngine.Random.Range(0, tempArray.Count);
                flower.transform.position = tempArray[tempPos];
                flower.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                m_petalRotation.Add(flower.transform.eulerAngles);
                m_petalPos.Add(tempArray[tempPos]);
                tempArray.Remove(tempArray[tempPos]);
            }
            else
            {
                // Rebuild path that reuses the saved entries. The counts match the saved lists
                // because m_currentTest has not moved since they were recorded.
                flower.transform.position = m_petalPos[i];
                flower.transform.eulerAngles = m_petalRotation[i];
            }
            m_composeHundredArray.Add(flower);
        }
        for (int i = 0; i < m_randomPetal[m_currentTest] % 100 / 10; ++i)
        {
            flower = Instantiate(m_flowerPrefab);
            Destroy(flower.GetComponent<BoxCollider2D>());
            Destroy(flower.GetComponent<OnMouseAction>());
            flower.transform.Find("Colour").gameObject.SetActive(true);
            flower.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            if (m_currentTestIsCorrect)
            {
                int tempPos = UnityEngine.Random.Range(0, tempArray.Count);
                flower.transform.position = tempArray[tempPos];
                flower.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                m_petalRotation.Add(flower.transform.eulerAngles);
                m_petalPos.Add(tempArray[tempPos]);
                tempArray.Remove(tempArray[tempPos]);
            }
            else
            {
                // Tens entries follow the hundreds in the saved lists, hence the offset.
                flower.transform.position = m_petalPos[i + m_composeHundredArray.Count];
                flower.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count];
            }
            m_composeTenArray.Add(flower);
        }
        for (int i = 0; i < m_randomPetal[m_currentTest] % 10; ++i)
        {
            flower = Instantiate(m_petalLPrefab);
            Destroy(flower.GetComponent<BoxCollider2D>());
            Destroy(flower.GetComponent<OnMouseAction>());
            flower.transform.Find("Colour").gameObject.SetActive(true);
            flower.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            if (m_currentTestIsCorrect)
            {
                int tempPos = UnityEngine.Random.Range(0, tempArray.Count);
                flower.transform.position = tempArray[tempPos];
                flower.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-90f, 90f));
                m_petalRotation.Add(flower.transform.eulerAngles);
                m_petalPos.Add(tempArray[tempPos]);
                tempArray.Remove(tempArray[tempPos]);
            }
            else
            {
                // Ones entries follow both earlier groups in the saved lists.
                flower.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeTenArray.Count];
                flower.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count + m_composeTenArray.Count];
            }
            m_composeOneArray.Add(flower);
        }
        m_figureClickNum = 0;
        // Shrinks the player and places it at the lower left.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-7f, -4.5f, 0);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While the check animation runs, events are dropped before the base class even sees them.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo rebuilds the current test with its saved layout.
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }
        // Events from status-bar children stop here.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        // Only keypad keys, whose parent is named Purple, are handled further.
        if (sender.transform.parent != null && sender.transform.parent.name == "Purple")
        {
            // On tablets a key is highlighted when pressed and acts only on release. m_clickObj
            // remembers the pressed key so that an exit or a second press can clear its highlight.
            if (ResourceManager.Instance.isTablet)
            {
                if (eventString == "down")
                {
                    if (m_clickObj)
                    {
                        MouseExit(m_clickObj);
                    }
                    m_clickObj = sender;
                    MouseEnter(sender);
                }
                if (eventString == "exit" && m_clickObj && m_clickObj == sender)
                {
                    MouseExit(sender);
                    m_clickObj = null;
                }
                // The release runs MouseDown on the sender of the up event, after clearing the
                // remembered key's highlight.
                if (eventString == "up" && m_clickObj)
                {
                    MouseExit(m_clickObj);
                    if (m_figureClickNum <= m_maxFigureClickNum)
                    {
                        MouseDown(sender);
                    }
                    m_clickObj = null;
                }
            }
            else
            {
                // With a mouse, hovering drives the highlight and a press acts at once.
                if (eventString == "enter")
                {
                    MouseEnter(sender);
                }
                if (eventString == "exit")
                {
                    MouseExit(sender);
                }
                if (eventString == "down" && m_figureClickNum <= m_maxFigureClickNum)
                {
                    MouseDown(sender);
                }
            }
        }
    }
    private void MouseDown(GameObject sender)
    {
        // Return works as backspace: digits shift one place right and the hundreds place empties.
        // For example, ten "2" and one "3" become one "2".
        if (sender.name == "Return")
        {
            if (m_figureClickNum > 0)
            {
                --m_figureClickNum;
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            }
        }
        else if (sender.name == "Ok")
        {
            // Ok needs at least one digit. It locks input and hides the keypad.
            if (m_figureClickNum > 0)
            {
                m_duringAnimation = true;
                m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
                // A higher place left empty is padded with "0" when the answer has pieces in that
                // place. Typing 5 for 235 therefore shows 005, and the check fails at the
                // hundreds.
                if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
                }
                if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
                {
                    m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
                }
                // Slides the digit group to x = 0 over 0.5 s; OkRefresh runs when the slide
                // completes.
                iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5, "oncomplete", "OkRefresh", "onCompleteTarget", this.gameObject));
            }
        }
        else
        {
            if (m_figureClickNum < m_maxFigureClickNum)
            {
                // A leading zero is refused.
                if (m_figureClickNum == 0 && sender.name == "0")
                {
                    return;
                }
                ++m_figureClickNum;
                // Digits shift left and the key's name lands in the ones place. Pressing 2 then 3
                // gives ten "2" and one "3"; with a cap of 2 the hundreds place stays empty.
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
            }
        }
    }

    private void MouseEnter(GameObject sender)
    {
        // Shows the key's Enter child as a highlight; MouseExit hides it again.
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }

    // Set up for new test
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
        // Destroys every piece still on screen, whichever places were already checked.
        for (int i = 0; i < m_composeHundredArray.Count; ++i)
        {
            Destroy(m_composeHundredArray[i]);
        }
        for (int i = 0; i < m_composeTenArray.Count; ++i)
        {
            Destroy(m_composeTenArray[i]);
        }
        for (int i = 0; i < m_composeOneArray.Count; ++i)
        {
            Destroy(m_composeOneArray[i]);
        }
        // After a failed test the saved layout is kept so BuildSectionUI can rebuild it; a correct
        // test clears it for a new random layout.
        if (m_currentTestIsCorrect)
        {
            m_petalPos.Clear();
            m_petalRotation.Clear();
        }
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        BuildSectionUI();
        // Input unlocks only after the new pieces exist.
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // Marking the test wrong makes NewTest keep and reuse the layout.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        // Moves p_beaconMiddle to the origin before the base failure update.
        p_beaconMiddle.transform.position = new Vector3(0, 0, 0);
        base.UpdatePlayerOnFailure();
    }

    // Change state and display
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            ++m_currentTest;
            // Progress is tests passed over m_maxTest; for example, 3 / 7 ≈ 0.43 after the third
            // pass.
            float thisTimeStatus = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(thisTimeStatus);
        }
        else
        {
            // On failure m_currentTest is unchanged, so the same number is asked again.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    private void OkRefresh()
    {
        // The highest non-empty entered place decides where the check starts. Because of Ok's
        // padding, this is Hundred whenever the answer has hundreds.
        if (m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text != string.Empty)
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
        // Destroys the holder object made by BuildSectionUI.
        Destroy(m_petalParent);
        SetAlpha();
    }
    private void SetAlpha()
    {
        // Places below the one being checked are shown at half alpha; StartLoopPetal sets the
        // current group back to full alpha.
        if (m_status == "Hundred")
        {
            for (int i = 0; i < m_composeTenArray.Count; ++i)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
            for (int i = 0; i < m_composeOneArray.Count; ++i)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        else if (m_status == "Ten")
        {
            for (int i = 0; i < m_composeTenArray.Count; ++i)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            for (int i = 0; i < m_composeOneArray.Count; ++i)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        StartLoopPetal();
    }
    /// <summary>
    /// Starts the check of one place. SetAlpha reaches it for the first place and SetTextColor for
    /// later places. The spacing passed shrinks from 1.5 for hundreds to 0.7 for ones.
    /// </summary>
    private void StartLoopPetal()
    {
        if (m_status == "Hundred")
        {
            PetalMoveCentre(m_composeHundredArray, 1.5f);
        }
        else if (m_status == "Ten")
        {
            for (int i = 0; i < m_composeTenArray.Count; ++i)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            PetalMoveCentre(m_composeTenArray, 1.4f);
        }
        else if (m_status == "One")
        {
            for (int i = 0; i < m_composeOneArray.Count; ++i)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            PetalMoveCentre(m_composeOneArray, 0.7f);
        }
    }

    private void PetalMoveCentre(List<GameObject> temp, float distance)
    {
        // Centres the row on x = 0. For example, three pieces at spacing 1.4 land at -1.4, 0 and
        // 1.4, all at y = -0.5 with their tilt removed.
        float tempPos = -(temp.Count - 1) * distance / 2;
        for (int i = 0; i < temp.Count; ++i)
        {
            if (m_status == "Hundred")
            {
                // Hundreds bundles also shrink to 0.32 scale.
                iTween.ScaleTo(temp[i], iTween.Hash("x", 0.32, "y", 0.32f, "easeType", "linear", "time", 0.5));
            }
            iTween.MoveTo(temp[i], iTween.Hash("x", tempPos + i * distance, "y", -0.5f, "easeType", "linear", "time", 0.5));
            iTween.RotateTo(temp[i], iTween.Hash("z", 0, "easeType", "linear", "time", 0.5));
        }
        // A tween on this object with only a time acts as a 0.5 s timer, after which StartLine is
        // invoked by name.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLine", "onCompleteTarget", this.gameObject));
    }

    private IEnumerator StartLine()
    {
        if (m_status == "Hundred")
        {
            // The tip is a clone of the entered digit group, raised to y = 2. It shows the group's
            // count followed by zeros (2 bundles read 200, 3 flowers read 30) and starts fully
            // transparent.
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            // Assigns the list itself, not a copy, so a clear through either field empties the
            // same list.
            m_lineStartPos = m_composeHundredArray;
            for (int i = 0; i < m_lineStartPos.Count; ++i)
            {
                // One end marker per piece, starting on the piece so that its line begins with
                // zero length.
                GameObject temp = new GameObject("EndPos" + i);
                temp.transform.position = m_lineStartPos[i].transform.position;
				m_lineEndPos.Add(temp);
            }
        }
        if (m_status == "Ten")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_lineStartPos = m_composeTenArray;
            for (int i = 0; i < m_lineStartPos.Count; ++i)
            {
                GameObject temp = new GameObject("EndPos" + i);
                temp.transform.position = m_lineStartPos[i].transform.position;
				m_lineEndPos.Add(temp);
            }
        }
        if (m_status == "One")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2f, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_lineStartPos = m_composeOneArray;
            for (int i = 0; i < m_lineStartPos.Count; ++i)
            {
                GameObject temp = new GameObject("EndPos" + i);
                // Ones markers start one renderer height above their piece.
                temp.transform.position = new Vector3(m_lineStartPos[i].transform.position.x, m_lineStartPos[i].transform.position.y + m_lineStartPos[i].GetComponent<Renderer>().bounds.size.y, 0);
				m_lineEndPos.Add(temp);
            }
        }
        // With an empty group there is nothing to join and no wait, but the tip still shows 0 in
        // that place.
        if (m_lineEndPos.Count > 0)
        {
            m_isDrawLine = true;
            for (int i = 0; i < m_lineEndPos.Count; ++i)
            {
                // Markers travel for 0.8 s toward a point under the tip. The ones place aims just
                // left of TextOne; the others aim under TextTen.
                if (m_status == "One")
                {
					iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x - 0.16f, "y", m_tipsText.transform.position.y - 0.75f, "easeType", "linear", "time", 0.8));
                }
                else
                {
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", 0.8));
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
        // The tip then fades in, with the current place at full alpha and lower places at half.
        if (m_status == "Hundred")
        {
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
        }
        if (m_status == "Ten")
        {
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 127);
        }
        if (m_status == "One")
        {
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color32(7, 120, 229, 255);
        }
        // After one more second the lines and pieces are removed.
        yield return new WaitForSeconds(1);
        RemoveLines();
    }

    private void RemoveLines()
    {
        // Clearing the flag first stops Update from drawing new lines over the ones destroyed
        // here.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        switch (m_status)
        {
            case "Hundred":
                // Marker i belongs to piece i, so one loop destroys both. The counts match because
                // StartLine made one marker per piece.
                for (int i = 0; i < m_composeHundredArray.Count; ++i)
                {
                    Destroy(m_composeHundredArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeHundredArray.Clear();
                break;
            case "Ten":
                for (int i = 0; i < m_composeTenArray.Count; ++i)
                {
                    Destroy(m_composeTenArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeTenArray.Clear();
                break;
            case "One":
                for (int i = 0; i < m_composeOneArray.Count; ++i)
                {
                    Destroy(m_composeOneArray[i]);
                    Destroy(m_lineEndPos[i]);
                }
                m_composeOneArray.Clear();
                break;

        }
        // For the current place this list is the group list that was just cleared.
        m_lineStartPos.Clear();
		m_lineEndPos.Clear();
        // Drops the tip to 0.8 below the entered digits over 0.5 s, then MoveText compares them.
        iTween.MoveTo(m_tipsText, iTween.Hash("y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
    }

    private void MoveText()
    {
        switch (m_status)
        {
            case "Hundred":
                // Only the digit of the current place is compared, as text. On a match, the tip
                // digit slides onto the entered digit over 0.2 s and SetTextColor follows. For
                // example, answer 235 entered as 245 passes the hundreds here.
                if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    // On a mismatch the tip turns red and falls to y = -5, and End then fails the
                    // test. In the 245 example this happens at the tens.
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "Ten":
                if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
            case "One":
                if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", this.gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -5f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", this.gameObject));
                }
                break;
        }
    }

    private void End()
    {
        // Any mismatch fails the whole test; places not yet checked are skipped.
        m_currentTestIsCorrect = false;
        Finish();
    }

    private void SetTextColor()
    {
        switch (m_status)
        {
            case "Hundred":
                // A confirmed place turns the entered digit dark green. The tip is removed, and
                // the next lower place starts after a 0.5 s timer.
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Ten";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "Ten":
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "One";
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", this.gameObject));
                break;
            case "One":
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                // Passing the ones place is the only path that marks a test correct.
                m_currentTestIsCorrect = true;
                Finish();
                break;
        }
    }
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Lines are rebuilt from scratch on each call, so the previous frame's lines are destroyed
        // first.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        float offsetX = 0.0f;
        float offsetY = 0.0f;
        if (m_status == "One")
        {
            if (m_composeOneArray.Count > 0)
            {
                offsetX = 0.0f;
                // For ones, each line starts one Colour height above its piece.
                offsetY = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y;
            }
        }
        for (int i = 0; i < tempStart.Count; ++i)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + offsetX, tempStart[i].transform.position.y + offsetY);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
            // Each line is 0.05 wide, uses p_defaultMaterial and is blue.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // The first time the VectorCanvas object exists with a sorting order under 15, it is
        // switched to world space with order 15. Later calls skip this because the order is
        // already 15.
        if (GameObject.Find("VectorCanvas"))
        {
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                GameObject go = GameObject.Find("VectorCanvas");
                go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                go.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }
    #endregion
}
