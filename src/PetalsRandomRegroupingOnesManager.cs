/*
 * Runs a place-value counting exercise. Each test scatters whole flowers (tens) and loose petals
 * (ones) over random grid slots, and the player types their total on a two-digit keypad; the
 * answer is then checked one place at a time with an animation. InitGameVariables draws the
 * numbers for all seven tests up front, BuildSectionUI lays out the objects for m_currentTest, and
 * MouseActions edits the typed digits until Ok starts the check. The check is a chain of iTween
 * oncomplete callbacks and coroutines: OkRefresh, PetalsToFlower when ten or more petals must be
 * regrouped, SetAlpha, StartLoopPetal, PetalMoveCentre, StartLine, RemoveLines and MoveText. That
 * chain ends in SetTextColor (next place, or success) or in End (failure), and both reach Finish.
 * m_status holds the place being checked and is read by every step, while m_duringAnimation and
 * m_controlRodo keep input out until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using Random = UnityEngine.Random;

public class PetalsRandomRegroupingOnesManager : SectionManager
{
    /// <summary>
    /// Instantiated keypad with the "Purple" buttons and the "Text" child, whose TextHundred,
    /// TextTen and TextOne meshes hold the typed answer; it is destroyed and rebuilt by NewTest.
    /// </summary>
    private GameObject m_figureButton;
    private GameObject m_petalParent;
    /// <summary>
    /// Copy of the keypad's Text display used as the animated hint during the check; it is
    /// destroyed once its place has been judged.
    /// </summary>
    private GameObject m_tipsText;
    private GameObject m_walkingPath;

    private int m_currentTest;
    /// <summary>
    /// Number of tests in a run; it sizes the three random arrays and is the divisor for status bar
    /// progress.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// True while the player has not failed the current test; when false, BuildSectionUI replays
    /// the stored positions instead of drawing new ones, and Finish reports a failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when Ok starts the check and cleared by NewTest; while true, MouseActions ignores every
    /// input.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    /// <summary>
    /// Level 0 targets as two-digit totals from 1 to 99; the hundreds, tens and ones counts are
    /// derived from it by division and remainder.
    /// </summary>
    private int[] m_randomPetal;
    /// <summary>
    /// Level 1 and 2 loose-petal counts per test, which may be 10 or more and then need regrouping
    /// into a flower.
    /// </summary>
    private int[] m_randomOnePetal;
    private int[] m_randomTenPetal;

    /// <summary>
    /// Saved slot and rotation of every object in creation order (hundreds, then tens, then ones),
    /// so a redo can rebuild the identical layout by index.
    /// </summary>
    private List<Vector3> m_petalPos = new List<Vector3>();
    private List<Vector3> m_petalRotation = new List<Vector3>();

    /// <summary>
    /// Place currently being checked, "Hundred", "Ten" or "One"; OkRefresh overwrites it before any
    /// step of the check compares it.
    /// </summary>
    private string m_status = "one";

    /// <summary>
    /// Digits typed so far, from 0 to m_maxFigureClickNum; Return lowers it and digit buttons raise
    /// it.
    /// </summary>
    private int m_figureClickNum;
    private int m_maxFigureClickNum;

    /// <summary>
    /// Fixed grid of 27 candidate slots built once in InitGameVariables; each test copies it and
    /// removes the slots it uses.
    /// </summary>
    private List<Vector3> m_PosArray = new List<Vector3>();

    private List<GameObject> m_composeHundredArray = new List<GameObject>();
    private List<GameObject> m_composeTenArray = new List<GameObject>();
    private List<GameObject> m_composeOneArray = new List<GameObject>();

    /// <summary>
    /// Paired by index: each start object is a counted item, and each end object is an empty marker
    /// that travels toward the hint digit and drags the drawn line with it.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    /// <summary>
    /// Set by StartLine and cleared by RemoveLines; while true, Update redraws the bundle lines
    /// every frame.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// Set once Ok is accepted and cleared by NewTest; it blocks Redo and the return, info and gold
    /// buttons during the check.
    /// </summary>
    private bool m_controlRodo;

    private VectorLine line;
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused by drawBundleLines for every line it builds.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    private GameObject m_figureButtonPrefab;
    private GameObject m_flowerBindPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_petalLPrefab;
    private GameObject m_walkingPathPrefab;
    private Sprite m_BGPrefab;
    /// <summary>
    /// On tablets, the keypad button pressed down and not yet released or left; a release only
    /// counts while this is still set.
    /// </summary>
    private GameObject m_iosObj;

    /// <summary>
    /// Initialise game and prefabs
    /// </summary>
    private void Start()
    {
        // Assets must load before InitGameVariables, because the grid in m_PosArray is measured
        // from the FlowerBind prefab's renderer bounds.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
        // Lines follow moving markers, so they are rebuilt every frame while the counting
        // animation runs and no base-class block is active.
        if (m_isDrawLine && !p_blocked)
        {
            drawBundleLines(m_lineStartPos, m_lineEndPos);
        }
    }

    protected override void LoadAssetBundle()
    {
        m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("FigureButton");
        m_petalLPrefab = p_assetBundle.LoadAsset<GameObject>("PetalL");
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("BlueFlower");
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
    }

    /// <summary>
    /// Initialise all game specific variables
    /// </summary>
    protected override void InitGameVariables()
    {
        // All tests are generated here at once, so the level is read a single time per run.
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPetal = new int[m_maxTest];
        m_randomOnePetal = new int[m_maxTest];
        m_randomTenPetal = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            var numbet1 = 0;
            var numbet2 = 0;
            var numbet3 = 0;
            // Level 0 builds a tens digit and a ones digit, each 0 to 9; for example 3 and 7 give
            // 37, shown as 3 flowers and 7 petals.
            if (m_currentLevel == 0)
            {
                numbet1 = Random.Range(0, 10);
                numbet1 = numbet1 * 10 + Random.Range(0, 10);
                m_randomPetal[i] = numbet1;
                // Zero, or a repeat of the previous test's number, is redrawn by stepping i back
                // so the same index is filled again.
                if (numbet1 == 0 || i > 0 && m_randomPetal[i - 1] == m_randomPetal[i])
                {
                    i--;
                }
            }
            else if (m_currentLevel == 1)
            {
                // Int Random.Range excludes its maximum, so level 1 has 10 to 14 loose petals
                // (always one regrouping) and 1 to 7 flowers; for example 3 flowers and 12 petals
                // make 42.
                numbet2 = Random.Range(10, 15);
                numbet3 = Random.Range(1, 8);
                m_randomOnePetal[i] = numbet2;
                m_randomTenPetal[i] = numbet3;
            }
            else
            {
                // Level 2 allows 1 to 14 petals, so regrouping is needed only when the draw
                // reaches 10 or more.
                numbet2 = Random.Range(1, 15);
                numbet3 = Random.Range(1, 8);
                m_randomOnePetal[i] = numbet2;
                m_randomTenPetal[i] = numbet3;
            }
        }

        // The keypad accepts at most two digits, which matches targets below 100.
        m_maxFigureClickNum = 2;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                // Row 3 skips column 0, so the grid has 7+7+7+6 = 27 slots, enough for the largest
                // count of 9+9 or 7+14 objects.
                if (i == 3 && j == 0)
                {
                    j++;
                }
                // Column j sits at x = -6.5 + j*(0.1 + 4w) and row i at y = 2.2 - i*2h, where w
                // and h are the FlowerBind bounds; with j = 0 and i = 0 that is (-6.5, 2.2).
                m_PosArray.Add(new Vector3(-6.5f + (j * 0.1f + j * m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.x * 4), 3f - i * m_flowerBindPrefab.GetComponent<Renderer>().bounds.size.y * 2 - 0.8f, 0));
            }
        }
        // Starting as correct makes the first BuildSectionUI draw fresh positions instead of
        // replaying empty saved lists.
        m_currentTestIsCorrect = true;
    }

    /// <summary>
    /// Initialise game specific UI and variables for new test
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The walking path survives NewTest and is created only on the first build, while the
        // keypad and the objects are recreated for each test.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
            m_walkingPath.transform.position = new Vector3(m_walkingPath.transform.position.x, m_walkingPath.transform.position.y - 0.7f, 0);
        }
        // Empty holder that NewTest and OkRefresh destroy; nothing is parented to it here.
        m_petalParent = new GameObject("Parent");

        m_figureButton = Instantiate(m_figureButtonPrefab);
        m_figureButton.transform.position = new Vector3(m_figureButton.transform.position.x, m_figureButton.transform.position.y - 0.8f, 0);
        m_figureButton.transform.Find("Purple/Ok/Bg").GetComponent<SpriteRenderer>().sortingOrder = 12;

        GameObject temp;
        // Working copy of the slot grid; every used slot is removed so no two objects in a test
        // share a position.
        List<Vector3> tempArray = new List<Vector3>();
        for (int i = 0; i < m_PosArray.Count; i++)
        {
            tempArray.Add(m_PosArray[i]);
        }

        // Hundreds count is the target divided by 100 in integer arithmetic, so any target below
        // 100 creates none here.
        for (int i = 0; i < m_randomPetal[m_currentTest] / 100; i++)
        {
            temp = Instantiate(m_flowerBindPrefab);
            // Scattered objects are display only: dropping the collider and the mouse handler
            // keeps them out of MouseActions.
            Destroy(temp.GetComponent<BoxCollider2D>());
            Destroy(temp.GetComponent<OnMouseAction>());
            temp.transform.Find("Colour").gameObject.SetActive(true);
            temp.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            // A fresh test picks a random free slot and tilt from -90 to 90 degrees and records
            // both; a replay reads back entry i.
            if (m_currentTestIsCorrect)
            {
                var tempNum = Random.Range(0, tempArray.Count);
                temp.transform.position = tempArray[tempNum];
                temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
                m_petalRotation.Add(temp.transform.eulerAngles);
                m_petalPos.Add(tempArray[tempNum]);
                tempArray.Remove(tempArray[tempNum]);
            }
            else
            {
                // Replay order must match recording order, because the tens and ones loops offset
                // their index by the counts created before them.
                temp.transform.position = m_petalPos[i];
                temp.transform.eulerAngles = m_petalRotation[i];
            }
            m_composeHundredArray.Add(temp);
        }

        if (m_currentLevel == 0)
        {
            // Tens digit is target % 100 / 10, so 37 gives 3 flowers, and the ones loop below uses
            // target % 10, giving 7 petals.
            for (int i = 0; i < m_randomPetal[m_currentTest] % 100 / 10; i++)
            {
                temp = Instantiate(m_flowerPrefab);
                Destroy(temp.GetComponent<BoxCollider2D>());
                Destroy(temp.GetComponent<OnMouseAction>());
                temp.transform.Find("Colour").gameObject.SetActive(true);
                temp.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                if (m_currentTestIsCorrect)
                {
                    int j = Random.Range(0, tempArray.Count);
                    temp.transform.position = tempArray[j];
                    temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
                    m_petalRotation.Add(temp.transform.eulerAngles);
                    m_petalPos.Add(tempArray[j]);
                    tempArray.Remove(tempArray[j]);
                }
                else
                {
                    // Tens entries follow the hundreds entries in m_petalPos, so their index is
                    // offset by the hundreds count.
                    temp.transform.position = m_petalPos[i + m_composeHundredArray.Count];
                    temp.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count];
                }
                m_composeTenArray.Add(temp);
            }

            for (int i = 0; i < m_randomPetal[m_currentTest] % 10; i++)
            {
                temp = Instantiate(m_petalLPrefab);
                Destroy(temp.GetComponent<BoxCollider2D>());
                Destroy(temp.GetComponent<OnMouseAction>());
                temp.transform.Find("Colour").gameObject.SetActive(true);
                temp.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                if (m_currentTestIsCorrect)
                {
                    int j = Random.Range(0, tempArray.Count);
                    temp.transform.position = tempArray[j];
                    temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
                    m_petalRotation.Add(temp.transform.eulerAngles);
                    m_petalPos.Add(tempArray[j]);
                    tempArray.Remove(tempArray[j]);
                }
                else
                {
                    temp.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeTenArray.Count];
                    temp.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count + m_composeTenArray.Count];
                }
                m_composeOneArray.Add(temp);
            }
        }
        else if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            // Levels 1 and 2 take their counts straight from the tens and ones arrays instead of
            // splitting one number.
            for (int i = 0; i < m_randomTenPetal[m_currentTest]; i++)
            {
                temp = Instantiate(m_flowerPrefab);
                Destroy(temp.GetComponent<BoxCollider2D>());
                Destroy(temp.GetComponent<OnMouseAction>());
                temp.transform.Find("Colour").gameObject.SetActive(true);
                temp.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                if (m_currentTestIsCorrect)
                {
                    var tempNum = Random.Range(0, tempArray.Count);
                    temp.transform.position = tempArray[tempNum];
                    temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
                    m_petalRotation.Add(temp.transform.eulerAngles);
                    m_petalPos.Add(tempArray[tempNum]);
                    tempArray.Remove(tempArray[tempNum]);
                }
                else
                {
                    temp.transform.position = m_petalPos[i + m_composeHundredArray.Count];
                    temp.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count];
                }
                m_composeTenArray.Add(temp);
            }

            for (int i = 0; i < m_randomOnePetal[m_currentTest]; i++)
            {
                temp = Instantiate(m_petalLPrefab);
                Destroy(temp.GetComponent<BoxCollider2D>());
                Destroy(temp.GetComponent<OnMouseAction>());
                temp.transform.Find("Colour").gameObject.SetActive(true);
                temp.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                if (m_currentTestIsCorrect)
                {
                    var tempNum = Random.Range(0, tempArray.Count);
                    temp.transform.position = tempArray[tempNum];
                    temp.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90f, 90f));
                    m_petalRotation.Add(temp.transform.eulerAngles);
                    m_petalPos.Add(tempArray[tempNum]);
                    tempArray.Remove(tempArray[tempNum]);
                }
                else
                {
                    temp.transform.position = m_petalPos[i + m_composeHundredArray.Count + m_composeTenArray.Count];
                    temp.transform.eulerAngles = m_petalRotation[i + m_composeHundredArray.Count + m_composeTenArray.Count];
                }
                m_composeOneArray.Add(temp);
            }
        }

        // A new test starts with an empty answer and puts the player at the left edge, standing on
        // top of the walking path.
        m_figureClickNum = 0;
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-6.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
    }

    /// <summary>
    /// Merges the first ten petals into one flower: an inactive flower at the origin is added to
    /// the tens group, each petal i is tweened onto that flower's child PosI over 0.5 s, and then
    /// the flower appears and replaces the petals.
    /// </summary>
    IEnumerator PetalsToFlower()
    {
        var temp = Instantiate(m_flowerPrefab);
        Destroy(temp.GetComponent<BoxCollider2D>());
        Destroy(temp.GetComponent<OnMouseAction>());
        // The flower's colour layer stays hidden until the petals are gone, so the petals appear
        // to form it.
        temp.transform.Find("Colour").gameObject.SetActive(false);
        temp.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        temp.transform.position = new Vector3(0, 0, 0);
        temp.SetActive(false);
        m_composeTenArray.Add(temp);

        for (int i = 0; i < 10; i++)
        {
            iTween.MoveTo(m_composeOneArray[i], iTween.Hash("x", temp.transform.Find("Pos" + i).transform.position.x, "y", temp.transform.Find("Pos" + i).transform.position.y, "time", 0.5f, "easeType", "linear"));
            // Target scale is half the slot's local scale, which appears to match the 0.5 scale of
            // the flower itself.
            iTween.ScaleTo(m_composeOneArray[i], iTween.Hash("x", temp.transform.Find("Pos" + i).transform.localScale.x * 0.5f, "y", temp.transform.Find("Pos" + i).transform.localScale.y * 0.5f, "time", 0.5f, "easeType", "linear"));
            iTween.RotateTo(m_composeOneArray[i], iTween.Hash("z", temp.transform.Find("Pos" + i).transform.localEulerAngles.z, "time", 0.5f, "easeType", "linear"));
        }

        yield return new WaitForSeconds(0.5f);
        temp.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        // Removing element 0 ten times deletes the ten petals that were tweened, since they were
        // indices 0 to 9; with 12 petals, 2 stay in the ones group.
        for (int i = 0; i < 10; i++)
        {
            Destroy(m_composeOneArray[0]);
            m_composeOneArray.Remove(m_composeOneArray[0]);
        }
        temp.transform.Find("Colour").gameObject.SetActive(true);
        // Continues the check chain the same way OkRefresh does when no merge is needed.
        SetAlpha();
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While the check animation runs, every input is ignored, including base-class buttons.
        if (m_duringAnimation)
        {
            return;
        }

        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // Base handling runs first and may set p_blocked, which the next check respects.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        // Keypad buttons are identified by their parent being named "Purple"; their own names
        // ("Return", "Ok" or a digit) choose the action.
        if (sender.transform.parent != null && sender.transform.parent.name == "Purple")
        {
            #region mouse
            if (eventString == "enter")
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
            }

            // Leaving a button removes its highlight and, on tablets, cancels a pending press so a
            // release elsewhere is not counted.
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                {
                    if (sender == m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
            }

            if (eventString == "down" && ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // Desktop acts on press, tablet acts on release of the same button that was pressed;
            // both only while no more than two digits have been typed.
            if (!ResourceManager.Instance.isTablet && eventString == "down" && m_figureClickNum <= m_maxFigureClickNum || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj && m_figureClickNum <= m_maxFigureClickNum)
            {
                if (ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    m_iosObj = null;
                }

                // Return deletes the last digit by shifting the display right: with "42", One
                // becomes "4", Ten takes the empty Hundred, and the count drops to 1.
                if (sender.name == "Return")
                {
                    if (m_figureClickNum > 0)
                    {
                        m_figureClickNum--;
                        m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                        m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text;
                        m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
                    }
                }
                else if (sender.name == "Ok")
                {
                    // Ok needs at least one digit; it locks input and hides the keypad before the
                    // check starts.
                    if (m_figureClickNum > 0)
                    {
                        m_controlRodo = true;
                        m_duringAnimation = true;
                        m_figureButton.transform.Find("Purple").gameObject.SetActive(false);
                        if (m_composeHundredArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text == string.Empty)
                        {
                            m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = "0";
                        }

                        // A typed "2" for 4 flowers and 2 petals gets TextTen "0", so OkRefresh
                        // checks tens first and the "4" versus "0" mismatch fails the test.
                        if (m_composeTenArray.Count > 0 && m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text == string.Empty)
                        {
                            m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = "0";
                        }
                        // Slides the answer display to x = 0 and hands control to OkRefresh when
                        // that tween completes.
                        iTween.MoveTo(m_figureButton.transform.Find("Text").gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5, "oncomplete", "OkRefresh", "onCompleteTarget", gameObject));
                    }
                }
                else
                {
                    if (m_figureClickNum < m_maxFigureClickNum)
                    {
                        // A leading zero is refused, so an answer never starts with "0".
                        if (m_figureClickNum == 0 && sender.name == "0")
                        {
                            return;
                        }
                        else
                        {
                            m_figureClickNum++;
                            // Digits shift left like a calculator: typing 4 then 2 gives TextTen
                            // "4" and TextOne "2".
                            m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text;
                            m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text = m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text;
                            m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text = sender.name;
                        }
                    }
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Redo current test
    /// </summary>
    private void RedoCurrentTest()
    {
        // Marking the test as not correct keeps m_petalPos, so NewTest rebuilds the same layout
        // without advancing m_currentTest.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Initialise everthing for new test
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

        // Saved positions are only dropped after a success; after a redo or a failure they are
        // kept for an identical replay.
        if (m_currentTestIsCorrect)
        {
            m_petalPos.Clear();
            m_petalRotation.Clear();
        }
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        // Flags are cleared only after the new keypad exists, so input resumes on a complete
        // scene.
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    private void UpdatePlayerOnFailure()
    {
        // Resets the beacon to the origin before running the base failure handling.
        p_beaconMiddle.transform.position = new Vector3(0f, 0f, 0f);
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Game finish and player got it correct
    /// </summary>
    private void Finish()
    {
        // Success moves to the next test and reports progress as a fraction, such as 3/7 ≈ 0.43
        // after the third test; failure leaves m_currentTest unchanged.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float newPosition = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newPosition);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Reset Text Number
    /// </summary>
    private void OkRefresh()
    {
        // The check starts at the highest place the answer has; Ok has already written "0" into
        // any empty place whose group exists.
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
        Destroy(m_petalParent);

        // Ten or more petals must first be regrouped into a flower, so counting waits for
        // PetalsToFlower, which then calls SetAlpha itself.
        if (m_composeOneArray.Count >= 10)
        {
            StartCoroutine(PetalsToFlower());
        }
        else
        {
            SetAlpha();
        }
    }

    /// <summary>
    /// Fades the groups below the place being checked to half alpha so only that place stands out;
    /// for "One" nothing is faded.
    /// </summary>
    private void SetAlpha()
    {
        if (m_status == "Hundred")
        {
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
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            }

            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }
        // Always continues the chain, whatever m_status holds.
        StartLoopPetal();
    }

    private void StartLoopPetal()
    {
        // Each place lines up its own group with its own spacing (1.5, 1.4 or 0.7) and brings it
        // back to full opacity first.
        if (m_status == "Hundred")
        {
            PetalMoveCentre(m_composeHundredArray, 1.5f);
        }
        else if (m_status == "Ten")
        {
            for (int i = 0; i < m_composeTenArray.Count; i++)
            {
                m_composeTenArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                m_composeTenArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            }
            PetalMoveCentre(m_composeTenArray, 1.4f);
        }
        else if (m_status == "One")
        {
            for (int i = 0; i < m_composeOneArray.Count; i++)
            {
                m_composeOneArray[i].transform.Find("Colour").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                m_composeOneArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            }
            PetalMoveCentre(m_composeOneArray, 0.7f);
        }
    }

    /// <summary>
    /// Centres the items in a row at y = 0.5: the first x is -((n-1)*d)/2, so 4 flowers with d =
    /// 1.4 land at -2.1, -0.7, 0.7 and 2.1.
    /// </summary>
    private void PetalMoveCentre(List<GameObject> temp, float distance)
    {
        // With an empty group, such as 0 petals for a target of 40, no item moves, but the timer
        // below still starts StartLine, so zero still gets checked.
        float sum = -((temp.Count - 1) * distance) / 2;

        for (int i = 0; i < temp.Count; i++)
        {
            if (m_status == "Hundred")
            {
                iTween.ScaleTo(temp[i], iTween.Hash("x", 0.32, "y", 0.32f, "easeType", "linear", "time", 0.5));
            }
            iTween.MoveTo(temp[i], iTween.Hash("x", sum + i * distance, "y", 0.5f, "easeType", "linear", "time", 0.5));
            iTween.RotateTo(temp[i], iTween.Hash("z", 0, "easeType", "linear", "time", 0.5));
        }
        // A tween on the manager with only a time works as a 0.5 s delay that calls StartLine once
        // the items have arrived.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLine", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Builds the hint: a copy of the answer display at y = 2 showing the counted value for the
    /// current place, with trailing zeros such as "300" or "40", and with its digits transparent at
    /// first.
    /// </summary>
    IEnumerator StartLine()
    {
        if (m_status == "Hundred")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = m_composeHundredArray.Count.ToString();
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = "0";
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";

            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);

            // m_lineStartPos refers to the same list object as the group, not a copy, and one
            // marker is created at each item so the lines start with zero length.
            m_lineStartPos = m_composeHundredArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                tp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(tp);
            }
        }

        if (m_status == "Ten")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = m_composeTenArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = "0";

            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);

            m_lineStartPos = m_composeTenArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                tp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(tp);
            }
        }

        if (m_status == "One")
        {
            m_tipsText = Instantiate(m_figureButton.transform.Find("Text").gameObject);
            m_tipsText.transform.position = new Vector3(m_tipsText.transform.position.x, 2, 0);
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text = string.Empty;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text = m_composeOneArray.Count.ToString();
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0);

            m_lineStartPos = m_composeOneArray;
            for (int i = 0; i < m_lineStartPos.Count; i++)
            {
                GameObject tp = new GameObject("EndPos" + i);
                tp.transform.position = m_lineStartPos[i].transform.position;
                m_lineEndPos.Add(tp);
            }
        }

        // With no items there are no lines and no wait; the hint digit is still shown and judged.
        if (m_lineEndPos.Count > 0)
        {
            m_isDrawLine = true;
            for (int i = 0; i < m_lineEndPos.Count; i++)
            {
                if (m_status == "One")
                {
                    // Ones lines end slightly left of and below the ones digit, while tens and
                    // hundreds lines all end under the tens digit.
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextOne").position.x - 0.16f, "y", m_tipsText.transform.position.y - 0.75f, "easeType", "linear", "time", 0.8));
                }
                else
                {
                    iTween.MoveTo(m_lineEndPos[i], iTween.Hash("x", m_tipsText.transform.Find("TextTen").position.x, "y", m_tipsText.transform.position.y - 0.5f, "easeType", "linear", "time", 0.8));
                }
            }
            // The digit is shown before the 0.8 s marker tweens finish, so the number appears
            // while the lines are still drawing.
            yield return new WaitForSeconds(0.5f);
        }

        if (m_status == "Hundred")
        {
            m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.blue;
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0.5f);
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0.5f);
        }

        if (m_status == "Ten")
        {
            m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.blue;
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0, 1, 0.5f);
        }

        if (m_status == "One")
        {
            m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.blue;
        }

        // Lines stay visible for one more second before the group is removed.
        yield return new WaitForSeconds(1f);
        RemoveLines();
    }

    private void RemoveLines()
    {
        m_isDrawLine = false;
        // Lines are destroyed before the group objects, because drawBundleLines reads their
        // positions.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        switch (m_status)
        {
            case "Hundred":
                for (int i = 0; i < m_composeHundredArray.Count; i++)
                {
                    Destroy(m_composeHundredArray[i]);
                    // Markers are destroyed by the same index as the group items, relying on both
                    // lists having equal length.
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

        // Because m_lineStartPos refers to the group list, this clears the same list that was
        // already cleared above.
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        // Drops the hint to 0.8 below the answer display and then calls MoveText to compare them.
        iTween.MoveTo(m_tipsText, iTween.Hash("y", m_figureButton.transform.Find("Text").transform.position.y - 0.8f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveText", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Compares only the digit for the current place: a match slides that hint digit onto the typed
    /// one, and a mismatch turns the hint red and drops it off screen before End reports failure.
    /// </summary>
    private void MoveText()
    {
        switch (m_status)
        {
            case "Hundred":
                if (m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextHundred").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextHundred").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextHundred").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -4.95f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
            case "Ten":
                if (m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextTen").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextTen").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextTen").GetComponent<TextMesh>().color = Color.red;
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -4.95f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
            case "One":
                if (m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().text == m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().text)
                {
                    iTween.MoveTo(m_tipsText.transform.Find("TextOne").gameObject, iTween.Hash("y", m_figureButton.transform.Find("Text").Find("TextOne").transform.position.y, "easeType", "linear", "time", 0.2, "oncomplete", "SetTextColor", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_tipsText.transform.Find("TextOne").GetComponent<TextMesh>().color = Color.red;
                    iTween.MoveTo(m_tipsText, iTween.Hash("y", -4.95f, "easeType", "linear", "time", 0.5, "oncomplete", "End", "onCompleteTarget", gameObject));
                }
                break;
        }
    }

    /// <summary>
    /// Failure path: clearing the flag makes Finish report a failure and keeps the layout for the
    /// replay.
    /// </summary>
    private void End()
    {
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Marks the confirmed typed digit dark green and removes the hint, then moves on: Hundred →
    /// Ten → One with a 0.5 s pause, and a passed One ends the test as a success.
    /// </summary>
    private void SetTextColor()
    {
        switch (m_status)
        {
            case "Hundred":
                m_figureButton.transform.Find("Text").Find("TextHundred").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "Ten";

                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", gameObject));
                break;
            case "Ten":
                m_figureButton.transform.Find("Text").Find("TextTen").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_status = "One";

                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "StartLoopPetal", "onCompleteTarget", gameObject));
                break;
            case "One":
                m_figureButton.transform.Find("Text").Find("TextOne").GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
                Destroy(m_tipsText);
                m_currentTestIsCorrect = true;
                Finish();
                break;
        }
    }

    /// <summary>
    /// Rebuilds every line from scratch each frame, because the end markers move and a drawn
    /// VectorLine does not follow them.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        float boundsX = 0;
        float boundsY = 0;

        // Only for ones are line ends shifted by half the size of the first petal's Colour
        // renderer; for flowers the offset stays zero.
        if (m_status == "One" && m_composeOneArray.Count > 0)
        {
            boundsX = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.x / 2;
            boundsY = m_composeOneArray[0].transform.Find("Colour").GetComponent<Renderer>().bounds.size.y / 2;
        }

        // Start and end lists are paired by index, so the end list must be at least as long as the
        // start list.
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + boundsX, tempStart[i].transform.position.y + boundsY);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + boundsX, tempEnd[i].transform.position.y + boundsY);

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // Switches Vectrosity's canvas to world space and sorting order 15 once; the check for
        // below 15 stops this from repeating every frame.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject tempVectorCanvas = GameObject.Find("VectorCanvas");
            tempVectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempVectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
