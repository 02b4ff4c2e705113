/*
 * Runs a place-value exercise: a random number of petals lies on the ground, and the player
 * gathers them by clicking Thousand, Hundred, Ten and One buttons, each of which builds a group of
 * that size from the petals that remain. Start loads the prefabs, rolls seven target numbers and
 * builds the scene. MouseActions turns a click into MovePetal, which tweens petals into a new
 * group and, about half a second later, hands off to ShowFlowerExcept. That method either flashes
 * the unfilled slots through PetalFlicker and puts the petals back, or commits the group, merges
 * ten equal groups into the next size with PetalCombining, and calls Finish once no petals remain.
 * m_duringAnimation blocks all input from a triggering click until one of these paths clears it,
 * and on levels above zero each committed group spends one arrow from a stock sized to the digit
 * sum of the target, so running out early ends the test as a failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest. Start calls the first three itself after BuildCommonUI. NewTest tears
/// the scene down and rebuilds it for m_currentTest, and RedoCurrentTest uses it to restart the
/// same test.
/// </summary>
public class PlaceValueConcepsPullingPetalsManager : SectionManager
{
    /// <summary>
    /// Button instances for the current test. Each owns a hidden template child (Branch,
    /// FlowerNursery, Flower or Petal) that MovePetal and PetalCombining clone into groups, and
    /// numbered Pos children that decide where each successive group sits.
    /// </summary>
    GameObject m_hundredButton = null;
    GameObject m_thousandButton = null;
    GameObject m_tenButton = null;
    GameObject m_oneButton = null;
    /// <summary>
    /// Parent of every spawned petal. Committed petals are only tweened and never reparented for
    /// good, so destroying this object in NewTest removes every petal of the test in one call.
    /// </summary>
    GameObject m_petalParent = null;

    /// <summary>
    /// Created once, the first time a level above zero builds the UI, and kept across tests
    /// together with the arrows under it.
    /// </summary>
    GameObject m_arrowsParent = null;

    /// <summary>
    /// Button that is highlighted by hover on desktop or by press on a tablet. On a tablet the
    /// release acts on this object rather than on the sender, and an exit from it sets it back to
    /// null so a later release does nothing.
    /// </summary>
    GameObject m_clickObj = null;

    /// <summary>
    /// Index into m_randomPetal and m_randomColor. Only Finish advances it, and only on success, so
    /// a failed or redone test replays the same number.
    /// </summary>
    int m_currentTest = 0;

    /// <summary>
    /// Collects the white petal objects that SetFlowerColorToAshen prepares inside each button's
    /// template; NewTest empties it.
    /// </summary>
    List<GameObject> m_whitePetal = new List<GameObject>();
    /// <summary>
    /// Loose petals still waiting to be grouped, in spawn order. m_petalPos, m_petalRotation and
    /// m_petalScale run parallel to it, and every removal drops the same index from all four lists,
    /// which lets PetalFlicker put petal i back at pose i.
    /// </summary>
    List<GameObject> m_petalObject = new List<GameObject>();

    /// <summary>
    /// Group objects built on each button in click order. The count after adding also picks the Pos
    /// child for the new group, so the first group goes to Pos1. For Hundred, Ten and One, reaching
    /// ten groups triggers PetalCombining.
    /// </summary>
    List<GameObject> m_composeThousandArray = new List<GameObject>();
    List<GameObject> m_composeHundredArray = new List<GameObject>();
    List<GameObject> m_composeTenArray = new List<GameObject>();
    List<GameObject> m_composeOneArray = new List<GameObject>();

    /// <summary>
    /// Slots of the newest group that had no petal left to fill them. A non-empty list after
    /// MovePetal means the click asked for more petals than remain, and ShowFlowerExcept takes the
    /// failure path.
    /// </summary>
    List<GameObject> m_errorPetalArray = new List<GameObject>();

    /// <summary>
    /// Petals already committed to complete ten, one and hundred groups, kept so PetalCombining can
    /// tween them into the next larger group. Each hundred group contributes 100 entries to the
    /// hundred list, so ten of them give the 1000 entries that the thousand merge indexes from 0 to
    /// 999.
    /// </summary>
    List<GameObject> m_composeTenPetalArray = new List<GameObject>();
    List<GameObject> m_composeOnePetalArray = new List<GameObject>();
    List<GameObject> m_composeHundredPetalArray = new List<GameObject>();

    /// <summary>
    /// m_arrows is a pool of 30 arrows built once. m_arrowsTemp holds the arrows activated for this
    /// test. Its first entry is the one a click animates away, and it is removed only when the
    /// group is committed.
    /// </summary>
    List<GameObject> m_arrows = new List<GameObject>();
    List<GameObject> m_arrowsTemp = new List<GameObject>();

    /// <summary>
    /// Set just before Finish; chooses between the success and failure reporting paths.
    /// </summary>
    bool m_currentTestIsCorrect = false;
    /// <summary>
    /// True from a triggering click until the animation path ends. MouseActions ignores every event
    /// while it is set, so a second click cannot start a group on top of the current one.
    /// </summary>
    bool m_duringAnimation = false;

    /// <summary>
    /// Number of tests in a run. It sizes both random arrays and is the denominator of the progress
    /// fill in Finish.
    /// </summary>
    int m_maxTest = 7;
    int m_currentLevel = 0;
    /// <summary>
    /// Target petal count for each test, filled by InitGameVariables.
    /// </summary>
    int[] m_randomPetal = null;
    /// <summary>
    /// Loose-petal count modulo 10, taken at the first One group since the ones were last merged.
    /// It keeps One picks away from the trailing partial ten of the list.
    /// </summary>
    int m_remainder = 0;

    /// <summary>
    /// Colour index 0 to 4 for each test; InstantiatePetal reads it only on level 0.
    /// </summary>
    int[] m_randomColor = null;

    /// <summary>
    /// Spawn pose of each loose petal, recorded in world space before parenting. PetalFlicker
    /// restores petals from these after a failed group.
    /// </summary>
    List<Vector3> m_petalPos = new List<Vector3>();
    List<Vector3> m_petalRotation = new List<Vector3>();
    List<Vector3> m_petalScale = new List<Vector3>();

    bool m_isClick = false;

    #region Assets
    /// <summary>
    /// Prefabs loaded from the section's asset bundle by LoadAssetBundle and instantiated by
    /// BuildSectionUI and InstantiatePetal.
    /// </summary>
    GameObject m_thousandPrefab = null;
    GameObject m_hundredButtonPrefab = null;
    GameObject m_tenButtonPrefab = null;
    GameObject m_oneButtonPrefab = null;
    GameObject m_petalPrefab = null;

    GameObject m_arrowsPrefab = null;

    GameObject m_BKPrefab = null;
    #endregion

    /// <summary>
    /// The order matters. Prefabs must be loaded before InitGameVariables reads m_BKPrefab and
    /// before BuildSectionUI instantiates buttons, and m_randomPetal must exist before
    /// BuildSectionUI indexes it with m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {

    }

    #region Asset Methods
    /// <summary>
    /// Loads each prefab by name. For the four button prefabs it also gives the "text" child the
    /// default Chinese font together with that font's material, because a TextMesh draws through
    /// its MeshRenderer's material and the glyphs only show correctly when both match. The edits
    /// are made on the loaded prefabs, so every instance created from them later carries the same
    /// font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font hanFont = ResourceManager.Instance.defaultChineseFont;

        m_thousandPrefab = p_assetBundle.LoadAsset<GameObject>("Thousand");
        m_thousandPrefab.transform.Find("text").GetComponent<TextMesh>().font = hanFont;
        m_thousandPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = hanFont.material;

        m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = hanFont;
        m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = hanFont.material;
        m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = hanFont;
        m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = hanFont.material;
        m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("One");
        m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = hanFont;
        m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = hanFont.material;
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
        m_arrowsPrefab = p_assetBundle.LoadAsset<GameObject>("Arrows");

        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("BK");
    }

    /// <summary>
    /// Reads the level from GameController and rolls one target number and one colour for each of
    /// the m_maxTest tests. It also copies the background sprite from the BK prefab onto the scene
    /// object named Background.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_randomPetal = new int[m_maxTest];
        m_randomColor = new int[m_maxTest];

        int petalNum = 0;

        // The loop can repeat an index: when a number equals the one before it, i is stepped back
        // so the next pass rolls that slot again.
        for (int i = 0; i < m_maxTest; ++i)
        {
            // UnityEngine.Random.Range with int bounds excludes the maximum. The last test and
            // every test on level 2 roll 1000 to 2999, and the others roll 100 to 999.
            if (i + 1 == m_maxTest || m_currentLevel == 2)
            {
                petalNum = UnityEngine.Random.Range(1000, 3000);
            }
            else
            {
                petalNum = UnityEngine.Random.Range(100, 1000);
            }

            if (m_currentLevel == 2)
            {
                // Level 2 reshapes the roll in one of three ways. Taking 2345 as an example: case
                // 0 divides by ten to give 234; case 1 clears the ones digit to give 2340; case 2
                // subtracts the tens digit times ten (2345 % 100 / 10 * 10 = 40) to give 2305.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        petalNum = petalNum / 10;
                        break;
                    case 1:
                        petalNum = petalNum - petalNum % 10;
                        break;
                    case 2:
                        petalNum = petalNum - petalNum % 100 / 10 * 10;
                        break;
                }
            }

            m_randomPetal[i] = petalNum;

            // Rejects a number equal to its predecessor. After i-- the colour line below writes
            // into the previous slot, and the loop's ++i returns to the current slot for a fresh
            // roll.
            if (i > 0)
            {
                if (m_randomPetal[i] == m_randomPetal[i - 1])
                {
                    i--;
                }
            }

            // Range(0, 5) yields 0 to 4, matching the five colour cases in InstantiatePetal.
            m_randomColor[i] = UnityEngine.Random.Range(0, 5);
        }

        // Swaps the sprite of the scene's Background object for the one carried by the BK prefab.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
    }
    #endregion

    #region UI Methods
    /// <summary>
    /// Builds one test: four buttons laid out in a row around the Hundred button, the arrow stock
    /// on levels above zero, the player pose, and the petals for m_randomPetal[m_currentTest].
    /// NewTest calls it again after destroying the previous buttons and petals.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_isClick = false;

        // A new GameObject is created at the origin, so petals added to it keep their world
        // positions until InstantiatePetal moves the parent.
        m_petalParent = new GameObject("Parent");

        m_hundredButton = Instantiate(m_hundredButtonPrefab);
        // Instantiate appends "(Clone)" to names. Resetting the name to the prefab's name lets the
        // switch statements on sender.name and temp.name match "Hundred", "Thousand", "Ten" and
        // "One".
        m_hundredButton.name = m_hundredButtonPrefab.name;
        m_hundredButton.transform.position = new Vector3(-1.5f, 0.5f, 0.0f);
        // Places the button's Line child 0.15 to the left of the button's left edge, where the
        // edge is the centre minus half the renderer's width, at height 0.6.
        m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.6f, 0.0f);
        // Turns the button's template to its white and gray look before hiding it. MouseActions
        // shows the template again as a preview while the button is highlighted.
        SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
        m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
        m_hundredButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

        m_thousandButton = Instantiate(m_thousandPrefab);
        m_thousandButton.name = m_thousandPrefab.name;
        // Puts the Thousand button left of Hundred: the distance between centres is half of each
        // width plus a 0.3 gap. The Ten and One buttons use the same rule on the right side.
        float xPos = m_hundredButton.transform.position.x - (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_thousandButton.GetComponent<Renderer>().bounds.size.x) / 2.0f - 0.3f;
        m_thousandButton.transform.position = new Vector3(xPos, 0.5f, 0.0f);
        m_thousandButton.transform.Find("Line").transform.position = new Vector3(m_thousandButton.transform.position.x - m_thousandButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.6f, 0.0f);
        SetFlowerColorToAshen(m_thousandButton.transform.Find("FlowerNursery").gameObject);
        m_thousandButton.transform.Find("FlowerNursery").gameObject.SetActive(false);
        m_thousandButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_thousandButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        // Each button's sprite renderer is turned off only after its bounds have been read to
        // place the Line child and the next button; the sprite reappears only while the button is
        // highlighted.
        m_thousandButton.GetComponent<SpriteRenderer>().enabled = false;

        m_tenButton = Instantiate(m_tenButtonPrefab);
        m_tenButton.name = m_tenButtonPrefab.name;
        xPos = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2.0f + 0.3f;
        m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
        m_tenButton.transform.position = new Vector3(xPos, 0.5f, 0.0f);
        m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.6f, 0.0f);
        SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
        m_tenButton.transform.Find("Flower").gameObject.SetActive(false);
        m_tenButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

        m_oneButton = Instantiate(m_oneButtonPrefab);
        m_oneButton.name = m_oneButtonPrefab.name;
        xPos = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2.0f + 0.3f;
        m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
        m_oneButton.transform.position = new Vector3(xPos, 0.5f, 0.0f);
        m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2.0f - 0.15f, 0.6f, 0.0f);
        SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
        m_oneButton.transform.Find("Petal").gameObject.SetActive(false);
        m_oneButton.transform.Find("Indicate").gameObject.SetActive(false);
        m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

        // Level 0 has no click limit. Higher levels show one arrow per allowed click.
        if (m_currentLevel != 0)
        {
            // The 30 arrows are built only once and reused by later tests, because NewTest does
            // not destroy them.
            if (m_arrows.Count < 1)
            {
                GameObject temp = null;
                m_arrowsParent = new GameObject("arrowsParent");

                // Lays the arrows out in rows of five, stepping 0.5 to the left and 0.5 down. For
                // example, i = 7 lands at local (-4.0, -0.5) before the parent is moved to (-1.5,
                // -4.0).
                for (int i = 0; i < 30; ++i)
                {
                    temp = Instantiate(m_arrowsPrefab);
                    temp.transform.position = new Vector3((-3.0f - 0.5f * (i % 5)), -0.5f * (i / 5), 0.0f);
                    m_arrows.Add(temp);
                    temp.transform.SetParent(m_arrowsParent.transform);
                }

                m_arrowsParent.transform.position = new Vector3(-1.5f, -4.0f, 0.0f);
            }

            for (int i = 0; i < m_arrows.Count; ++i)
            {
                // Activates as many arrows as the digit sum of the target, which is the fewest
                // groups that can build it. For 2305 that is 2+3+0+5 = 10 arrows. The largest
                // possible target, 2999, needs 29, which fits in the pool of 30. Rotation and
                // scale are reset because arrows spent in an earlier test were rotated and shrunk
                // to zero.
                if (i < m_randomPetal[m_currentTest] / 1000 + m_randomPetal[m_currentTest] % 1000 / 100 + m_randomPetal[m_currentTest] % 100 / 10 + m_randomPetal[m_currentTest] % 10)
                {
                    m_arrows[i].transform.eulerAngles = Vector3.zero;
                    m_arrows[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    m_arrows[i].SetActive(true);
                    m_arrowsTemp.Add(m_arrows[i]);
                }
                else
                {
                    m_arrows[i].SetActive(false);
                }
            }
        }

        // Shrinks the player and parks it in the lower left corner for this section.
        p_player.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        p_player.transform.position = new Vector3(-7.3f, -5.0f, 0.0f);

        // Petals are spawned last, after m_petalParent exists, because InstantiatePetal parents
        // every petal to it.
        InstantiatePetal(m_randomPetal[m_currentTest]);
    }

    /// <summary>
    /// Handles pointer events for the buttons. On desktop, hover previews a button and a press
    /// triggers it. On a tablet, a press previews it and the release triggers whatever m_clickObj
    /// holds. A trigger locks input and starts MovePetal.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Drops every event, including those the base handler would process, while a group
        // animation is running.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // A press on the redo control restarts the current test. The checks below still run for
        // this sender afterwards.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar controls get no button handling; the code below expects children named text
        // and Indicate.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Desktop hover preview: dark text, the Indicate marker, the button sprite and its
        // template child become visible, and the button is remembered in m_clickObj.
        if (eventString == "enter")
        {
            if (!ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
                sender.transform.Find("Indicate").gameObject.SetActive(true);
                sender.GetComponent<SpriteRenderer>().enabled = true;

                switch (sender.name)
                {
                    case "Hundred":
                        sender.transform.Find("Branch").gameObject.SetActive(true);
                        break;
                    case "Ten":
                        sender.transform.Find("Flower").gameObject.SetActive(true);
                        break;
                    case "One":
                        sender.transform.Find("Petal").gameObject.SetActive(true);
                        break;
                    case "Thousand":
                        sender.transform.Find("FlowerNursery").gameObject.SetActive(true);
                        break;
                }
                m_clickObj = sender;
            }
        }

        // Desktop always clears the preview on exit. A tablet clears it only when the finger
        // leaves the button it pressed, and setting m_clickObj to null there cancels the pending
        // release.
        if (eventString == "exit")
        {
            if ((ResourceManager.Instance.isTablet && sender == m_clickObj) || !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
                sender.transform.Find("Indicate").gameObject.SetActive(false);
                sender.GetComponent<SpriteRenderer>().enabled = false;

                switch (sender.name)
                {
                    case "Hundred":
                        sender.transform.Find("Branch").gameObject.SetActive(false);
                        break;
                    case "Ten":
                        sender.transform.Find("Flower").gameObject.SetActive(false);
                        break;
                    case "One":
                        sender.transform.Find("Petal").gameObject.SetActive(false);
                        break;
                    case "Thousand":
                        sender.transform.Find("FlowerNursery").gameObject.SetActive(false);
                        break;
                }
                m_clickObj = null;
            }
        }

        // On a tablet, the press only previews the button; the group is built on release.
        if (eventString == "down")
        {
            if (ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
                sender.transform.Find("Indicate").gameObject.SetActive(true);
                sender.GetComponent<SpriteRenderer>().enabled = true;

                switch (sender.name)
                {
                    case "Hundred":
                        sender.transform.Find("Branch").gameObject.SetActive(true);
                        break;
                    case "Ten":
                        sender.transform.Find("Flower").gameObject.SetActive(true);
                        break;
                    case "One":
                        sender.transform.Find("Petal").gameObject.SetActive(true);
                        break;
                    case "Thousand":
                        sender.transform.Find("FlowerNursery").gameObject.SetActive(true);
                        break;
                }
                m_clickObj = sender;
            }
        }

        // Trigger condition: a desktop press, or a tablet release while a pressed button is still
        // recorded. On a tablet the action uses m_clickObj, so releasing over a different object
        // still acts on the pressed button.
        if ((eventString == "up" && m_clickObj != null && ResourceManager.Instance.isTablet) || (eventString == "down" && !ResourceManager.Instance.isTablet))
        {
            if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
            }

            sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
            sender.transform.Find("Indicate").gameObject.SetActive(true);
            sender.GetComponent<SpriteRenderer>().enabled = true;

            switch (sender.name)
            {
                case "Hundred":
                    sender.transform.Find("Branch").gameObject.SetActive(true);
                    break;
                case "Ten":
                    sender.transform.Find("Flower").gameObject.SetActive(true);
                    break;
                case "One":
                    sender.transform.Find("Petal").gameObject.SetActive(true);
                    break;
                case "Thousand":
                    sender.transform.Find("FlowerNursery").gameObject.SetActive(true);
                    break;
            }

            // Input stays locked until ShowFlowerExcept, PetalCombining or PetalFlicker clears
            // this flag, or until Finish ends the test.
            m_duringAnimation = true;
            MovePetal(sender);
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds the scene for m_currentTest. Destroying the buttons also destroys every group
    /// parented to them, and destroying m_petalParent removes all petals. The lists are emptied so
    /// that stale references and Pos counts do not carry over.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_thousandButton);
        Destroy(m_hundredButton);
        Destroy(m_tenButton);
        Destroy(m_oneButton);
        Destroy(m_petalParent);

        m_whitePetal.Clear();
        m_petalObject.Clear();
        m_composeHundredArray.Clear();
        m_composeTenArray.Clear();
        m_composeOneArray.Clear();
        m_errorPetalArray.Clear();
        m_composeTenPetalArray.Clear();
        m_composeOnePetalArray.Clear();
        m_composeHundredPetalArray.Clear();
        m_composeThousandArray.Clear();
        m_petalPos.Clear();
        m_petalRotation.Clear();
        m_petalScale.Clear();
        // m_arrowsTemp is refilled by BuildSectionUI, while m_arrows keeps the pooled objects.
        m_arrowsTemp.Clear();

        BuildSectionUI();

        // Unlocked after the rebuild so that no click can reach the old buttons in between.
        m_duringAnimation = false;
    }

    #region Helper Method
    /// <summary>
    /// Clears the success flag and rebuilds the same test. m_currentTest is unchanged, so the same
    /// number comes back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Moves p_beaconMiddle to the leftmost remaining petal before the base failure handling runs.
    /// With no petals left it stays at Vector3.zero.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        Vector3 petalPos = Vector3.zero;

        for (int i = 0; i < m_petalObject.Count; ++i)
        {
            if (i == 0)
            {
                petalPos = m_petalObject[i].transform.position;
            }
            else if (petalPos.x > m_petalObject[i].transform.position.x)
            {
                petalPos = m_petalObject[i].transform.position;
            }
        }

        p_beaconMiddle.transform.position = petalPos;

        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reports the result. On success it advances the test first, so the fill is the share of tests
    /// completed: after the third success it is 3 / 7, about 0.43.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float fillPosition = (float)(m_currentTest) / (float)(m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fillPosition);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    //Set Flower to ashen
    private void SetFlowerColorToAshen(GameObject temp)
    {
        // Fills m_whitePetal with every petal-sized object inside the template. Sizes nest: a
        // Flower has petals 1 to 10, a Branch has Flower1 to Flower10, and a FlowerNursery has
        // Branch1 to Branch10, so a nursery adds 1000 objects. Any other name just gets the white
        // petal sprite.
        switch (temp.name)
        {
            case "Petal":
                temp.transform.Find("White").gameObject.SetActive(true);
                m_whitePetal.Add(temp.transform.Find("White").gameObject);
                break;
            case "Flower":
                temp.transform.Find("Yellow").gameObject.SetActive(false);
                for (int i = 0; i < 10; ++i)
                {
                    temp.transform.Find((i + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                    m_whitePetal.Add(temp.transform.Find((i + 1).ToString()).gameObject);
                }
                break;
            case "Branch":
                temp.transform.Find("GrayBranch").gameObject.SetActive(true);
                temp.transform.Find("GreenBranch").gameObject.SetActive(false);
                for (int i = 0; i < 10; ++i)
                {
                    temp.transform.Find("Flower" + (i + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                    for (int j = 0; j < 10; ++j)
                    {
                        temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                        m_whitePetal.Add(temp.transform.Find("Flower" + (i + 1).ToString()).Find((j + 1).ToString()).gameObject);
                    }
                }
                break;
            case "FlowerNursery":
                temp.transform.Find("White").gameObject.SetActive(true);
                temp.transform.Find("Green").gameObject.SetActive(false);
                for (int i = 0; i < 10; ++i)
                {
                    temp.transform.Find("Branch" + (i + 1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
                    temp.transform.Find("Branch" + (i + 1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
                    for (int j = 0; j < 10; ++j)
                    {
                        temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find("Yellow").gameObject.SetActive(false);
                        for (int k = 0; k < 10; ++k)
                        {
                            temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((k + 1).ToString()).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                            m_whitePetal.Add(temp.transform.Find("Branch" + (i + 1).ToString()).Find("Flower" + (j + 1).ToString()).Find((k + 1).ToString()).gameObject);
                        }
                    }
                }
                break;
            default:
                temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
                break;
        }
    }

    /// <summary>
    /// Spawns petalNum petals, each with a random tilt and a position in a mound-shaped spread
    /// around the bottom centre. Each petal's pose is recorded in the parallel lists and the petal
    /// is parented to m_petalParent. Levels above zero colour petals in runs of ten.
    /// </summary>
    private void InstantiatePetal(int petalNum)
    {
        int tempPetalNum = petalNum;
        GameObject petal = null;
        int ii = 0;

        for (int i = 0; i < petalNum; ++i)
        {
            petal = Instantiate(m_petalPrefab);
            // Raises every colour layer one sorting step, then hides them all so that exactly one
            // colour below can be switched on.
            SpriteRenderer tempSprite1 = petal.transform.Find("Yellow").GetComponent<SpriteRenderer>();
            tempSprite1.sortingOrder += 1;
            SpriteRenderer tempSprite2 = petal.transform.Find("Blue").GetComponent<SpriteRenderer>();
            tempSprite2.sortingOrder += 1;
            SpriteRenderer tempSprite3 = petal.transform.Find("Orange").GetComponent<SpriteRenderer>();
            tempSprite3.sortingOrder += 1;
            SpriteRenderer tempSprite4 = petal.transform.Find("Pink").GetComponent<SpriteRenderer>();
            tempSprite4.sortingOrder += 1;
            SpriteRenderer tempSprite5 = petal.transform.Find("Red").GetComponent<SpriteRenderer>();
            tempSprite5.sortingOrder += 1;
            SpriteRenderer tempSprite6 = petal.transform.Find("Purple").GetComponent<SpriteRenderer>();
            tempSprite6.sortingOrder += 1;
            SpriteRenderer tempSprite7 = petal.transform.Find("Gray").GetComponent<SpriteRenderer>();
            tempSprite7.sortingOrder += 1;
            SpriteRenderer tempSprite8 = petal.transform.Find("White").GetComponent<SpriteRenderer>();
            tempSprite8.sortingOrder += 1;
            petal.transform.Find("Yellow").gameObject.SetActive(false);
            petal.transform.Find("Blue").gameObject.SetActive(false);
            petal.transform.Find("Orange").gameObject.SetActive(false);
            petal.transform.Find("Pink").gameObject.SetActive(false);
            petal.transform.Find("Red").gameObject.SetActive(false);
            petal.transform.Find("Purple").gameObject.SetActive(false);
            petal.transform.Find("Gray").gameObject.SetActive(false);
            petal.transform.Find("White").gameObject.SetActive(false);
            // ii counts 0 to 99 and wraps, so the colour bands and position bands repeat for every
            // hundred petals.
            if (ii == 100)
            {
                ii = 0;
            }
            // On level 0 every petal of the test shares the colour rolled for it. On other levels
            // ii picks the colour in blocks of ten: 0-9 and 50-59 pink, 10-19 and 60-69 orange,
            // 20-29 and 70-79 yellow, 30-39 and 80-89 blue, 40-49 and 90-99 purple. Each run of
            // ten consecutive petals, which is exactly what a Ten group takes from the front of
            // the list, therefore shares one colour.
            if (m_currentLevel == 0)
            {
                switch (m_randomColor[m_currentTest])
                {
                    case 0:
                        petal.transform.Find("Yellow").gameObject.SetActive(true); break;
                    case 1:
                        petal.transform.Find("Blue").gameObject.SetActive(true); break;
                    case 2:
                        petal.transform.Find("Orange").gameObject.SetActive(true); break;
                    case 3:
                        petal.transform.Find("Pink").gameObject.SetActive(true); break;
                    case 4:
                        petal.transform.Find("Purple").gameObject.SetActive(true); break;
                }
            }
            else if (ii < 10 || (ii >= 50 && ii < 60))
            {
                petal.transform.Find("Pink").gameObject.SetActive(true);
            }
            else if (ii < 20 || (ii >= 60 && ii < 70))
            {
                petal.transform.Find("Orange").gameObject.SetActive(true);
            }
            else if (ii < 30 || (ii >= 70 && ii < 80))
            {
                petal.transform.Find("Yellow").gameObject.SetActive(true);
            }
            else if (ii < 40 || (ii >= 80 && ii < 90))
            {
                petal.transform.Find("Blue").gameObject.SetActive(true);
            }
            else
            {
                petal.transform.Find("Purple").gameObject.SetActive(true);
            }
            // Incremented before the position bands below, so those bands test values 1 to 100.
            ii++;
            // Names the petal after the digit sum of its 1-based index: i = 24 gives 25, then 2 +
            // 5, so the name is "7".
            petal.name = ((i + 1) / 10 + (i + 1) % 10).ToString();
            petal.transform.eulerAngles = new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(-90.0f, 90.0f));
            petal.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
            // Targets of 1000 or more use a smaller petal so the larger pile fits.
            if (petalNum > 999)
            {
                petal.transform.localScale = new Vector3(0.2f, 0.2f, 0.0f);
            }
            // The first petal always sits at the centre (0, -5). Targets below ten use three small
            // rows. Larger targets use bands keyed on ii that narrow and rise as ii grows, with a
            // random y jitter of plus or minus 0.2. Range(0.0f, 0.0f) always returns 0.
            if (i == 0)
            {
                petal.transform.position = new Vector3(0.0f, (-5.0f), 0.0f);
            }
            else if (tempPetalNum < 10)
            {
                if (i < 5)
                {
                    petal.transform.position = new Vector3(UnityEngine.Random.Range(-0.9f, 0.9f), (-5.0f) + UnityEngine.Random.Range(0.0f, 0.0f), 0.0f);
                }
                else if (i < 8)
                {
                    petal.transform.position = new Vector3(UnityEngine.Random.Range(-0.6f, 0.6f), (-4.8f) + UnityEngine.Random.Range(0.0f, 0.0f), 0.0f);
                }
                else
                {
                    petal.transform.position = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), (-4.6f) + UnityEngine.Random.Range(0.0f, 0.0f), 0.0f);
                }
            }
            else if (ii < 30)
            {
                // For each hundred petals, the first 29 spread across x ±4 at y -5.2, the next 25
                // across ±3.5, then 20 across ±3, 15 across ±2.5, 5 across ±2, and the last 6
                // across ±1.7 at y -4.2.
                petal.transform.position = new Vector3(UnityEngine.Random.Range(-4.0f, 4.0f), (-5.2f) + UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f);
            }
            else if (ii < 55)
            {
                petal.transform.position = new Vector3(UnityEngine.Random.Range(-3.5f, 3.5f), (-5.0f) + UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f);
            }
            else if (ii < 75)
            {
                petal.transform.position = new Vector3(UnityEngine.Random.Range(-3.0f, 3.0f), (-4.8f) + UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f);
            }
            else if (ii < 90)
            {
                petal.transform.position = new Vector3(UnityEngine.Random.Range(-2.5f, 2.5f), (-4.6f) + UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f);
            }
            else if (ii < 95)
            {
                petal.transform.position = new Vector3(UnityEngine.Random.Range(-2.0f, 2.0f), (-4.4f) + UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f);
            }
            else
            {
                petal.transform.position = new Vector3(UnityEngine.Random.Range(-1.7f, 1.7f), (-4.2f) + UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f);
            }
            // The pose is stored before SetParent. With the parent still at the origin, the world
            // position equals the local one.
            m_petalObject.Add(petal);
            m_petalPos.Add(petal.transform.position);
            m_petalRotation.Add(petal.transform.eulerAngles);
            m_petalScale.Add(petal.transform.localScale);
            petal.transform.SetParent(m_petalParent.transform);
        }

        // Lowers the whole pile by 0.5 after all petals are placed.
        m_petalParent.transform.position = new Vector3(0.0f, (-0.5f), 0.0f);
    }

    /// <summary>
    /// Coroutine for a Thousand click. Petal k goes to Branch (k / 100 + 1), Flower (k % 100 / 10 +
    /// 1), slot (k % 10 + 1): for j = 3 and i = 47 that is petal 247 into Branch3/Flower5/8. Slots
    /// with no petal to fill them are recorded as errors. It then spends the arrow animation and
    /// calls ShowFlowerExcept with the button after half a second.
    /// </summary>
    private IEnumerator MoveThousandPetal(GameObject tempIset, GameObject petal)
    {
        int jj = 0;
        int temp = 0;

        for (int j = 1; j <= 10; ++j)
        {
            for (int i = 0; i < 100; ++i)
            {
                jj = i / 10 + 1;
                temp = i + (j - 1) * 100;
                if (m_petalObject.Count > temp)
                {
                    // Raises the target slot to sorting order 6 before the petal lands on it.
                    tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                    // Each tween takes the slot's world position, world scale and z angle, so the
                    // petal ends up matching the hidden slot sprite exactly.
                    iTween.MoveTo(m_petalObject[i + (j - 1) * 100], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_petalObject[i + (j - 1) * 100], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_petalObject[i + (j - 1) * 100], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                    // Pauses 0.01 s after starting the first petal of every ten, spreading the
                    // start of up to 1000 tweens across frames.
                    if (i % 10 == 0)
                        yield return new WaitForSeconds(0.01f);
                }
                else
                {
                    m_errorPetalArray.Add(tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).gameObject);
                }
            }
        }

        // Rotates the first remaining arrow to -70 and shrinks it to nothing. It stays in
        // m_arrowsTemp until ShowFlowerExcept commits the group, and PetalFlicker restores it if
        // the group fails.
        if (m_arrowsTemp.Count > 0)
        {
            iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", -70.0f, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5f));
        }

        // Waits for the 0.5 s tweens to end before showing the built group.
        yield return new WaitForSeconds(0.5f);
        ShowFlowerExcept(petal);
    }

    /// <summary>
    /// Starts a group for the clicked button. It clones the button's hidden template, parents the
    /// clone to the button at the next Pos child, keeps it hidden, and tweens the front petals of
    /// m_petalObject onto its slots. Slots left without a petal go to m_errorPetalArray. Thousand
    /// hands off to a coroutine; the other sizes schedule ShowFlowerExcept after 0.5 s.
    /// </summary>
    private void MovePetal(GameObject temp)
    {
        switch (temp.name)
        {
            case "Thousand":
                GameObject thousandIset = Instantiate(temp.transform.Find("FlowerNursery").gameObject);
                m_composeThousandArray.Add(thousandIset);
                thousandIset.transform.SetParent(temp.transform);
                // The list count was just increased, so the first Thousand group uses Pos1, the
                // second Pos2, and so on.
                thousandIset.transform.position = temp.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                thousandIset.transform.localScale = temp.transform.Find("FlowerNursery").localScale;
                thousandIset.SetActive(false);
                StartCoroutine(MoveThousandPetal(thousandIset, temp));
                break;

            case "Hundred":
                GameObject hundredIset = Instantiate(temp.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(hundredIset);
                hundredIset.transform.SetParent(temp.transform);
                hundredIset.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
                hundredIset.transform.localScale = temp.transform.Find("Branch").localScale;
                hundredIset.SetActive(false);
                int jj = 0;
                // Petal i goes to Flower (i / 10 + 1), slot (i % 10 + 1): petal 37 fills
                // Flower4/8. With 60 petals left, slots 61 to 100 become error slots.
                for (int i = 0; i < 100; ++i)
                {
                    jj = i / 10 + 1;
                    if (m_petalObject.Count > i)
                    {
                        iTween.MoveTo(m_petalObject[i], iTween.Hash("x", hundredIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                      "y", hundredIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", hundredIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                      "y", hundredIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash("z", hundredIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorPetalArray.Add(hundredIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).gameObject);
                    }
                }
                break;
            case "Ten":
                GameObject tenIset = Instantiate(temp.transform.Find("Flower").gameObject);
                m_composeTenArray.Add(tenIset);
                tenIset.transform.SetParent(temp.transform);
                tenIset.transform.position = temp.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
                tenIset.transform.localScale = temp.transform.Find("Flower").localScale;
                tenIset.SetActive(false);
                // Petal i fills slot i + 1 of the flower. With 4 petals left, slots 5 to 10 become
                // error slots.
                for (int i = 0; i < 10; ++i)
                {
                    if (m_petalObject.Count > i)
                    {
                        iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tenIset.transform.Find((i + 1).ToString()).position.x,
                                                                      "y", tenIset.transform.Find((i + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", tenIset.transform.Find((i + 1).ToString()).lossyScale.x,
                                                                      "y", tenIset.transform.Find((i + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tenIset.transform.Find((i + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorPetalArray.Add(tenIset.transform.Find((i + 1).ToString()).gameObject);
                    }
                }
                break;

            case "One":
                GameObject oneIset = Instantiate(temp.transform.Find("Petal").gameObject);
                oneIset.SetActive(false);
                m_composeOneArray.Add(oneIset);
                oneIset.transform.SetParent(temp.transform);
                oneIset.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count.ToString()).position;
                oneIset.transform.localScale = temp.transform.Find("Petal").localScale;
                // One never records error slots, so it needs at least one petal; an empty list
                // ends the test in ShowFlowerExcept before another click can arrive. Above ten
                // petals it takes the petal just before the trailing m_remainder ones: with 23
                // petals, m_remainder is 3 and index 19 is taken, then 18 on the next click,
                // leaving the partial ten at the end untouched. At ten or fewer it takes index 0.
                if (m_petalObject.Count > 10)
                {
                    if (m_composeOneArray.Count == 1)
                    {
                        m_remainder = m_petalObject.Count % 10;
                    }
                    iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                                                                      "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.x,
                                                                      "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x,
                                                                      "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.x,
                                                                      "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                }
                break;
        }

        if (temp.name != "Thousand")
        {
            if (m_arrowsTemp.Count > 0)
            {
                iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", -70.0f, "easeType", "linear", "time", 0.5f));
                iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5f));
            }

            // A MoveTo on this manager with no target, used only as a 0.5 s timer whose oncomplete
            // calls ShowFlowerExcept with the clicked button once the petal tweens have ended.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", this.gameObject, "oncompleteparams", temp));
        }
    }

    /// <summary>
    /// Runs when a group's tweens finish. It clears the button preview and reveals the new group.
    /// With error slots the group is shown in gray and white and PetalFlicker takes over. Otherwise
    /// it spends an arrow, marks the group complete, moves its petals out of the loose lists, and
    /// then either fails on exhausted arrows, merges ten groups, unlocks input, or reports success.
    /// </summary>
    private void ShowFlowerExcept(GameObject temp)
    {
        temp.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
        temp.transform.Find("Indicate").gameObject.SetActive(false);
        temp.GetComponent<SpriteRenderer>().enabled = false;

        switch (temp.name)
        {
            case "Hundred":
                temp.transform.Find("Branch").gameObject.SetActive(false);
                break;
            case "Ten":
                temp.transform.Find("Flower").gameObject.SetActive(false);
                break;
            case "One":
                temp.transform.Find("Petal").gameObject.SetActive(false);
                break;
            case "Thousand":
                temp.transform.Find("FlowerNursery").gameObject.SetActive(false);
                break;
        }

        switch (temp.name)
        {
            case "Thousand":
                m_composeThousandArray[m_composeThousandArray.Count - 1].SetActive(true);
                // Failure look for a short Thousand group: the white base and gray branches are
                // shown, red and green are hidden, and the empty slots flash.
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(true);
                    for (int i = 1; i <= 10; ++i)
                    {
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(true);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(false);
                    }
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    // A committed group spends one arrow. The arrow was already animated away in
                    // MovePetal or MoveThousandPetal.
                    if (m_arrowsTemp.Count > 0)
                    {
                        m_arrowsTemp.Remove(m_arrowsTemp[0]);
                    }

                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                    for (int i = 1; i <= 10; ++i)
                    {
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(true);
                    }
                    // No error slots means at least 1000 loose petals were present, so removing
                    // index 0 a thousand times takes exactly the petals that were tweened into the
                    // group. They stay in the scene but are no longer tracked.
                    for (int i = 0; i < 1000; ++i)
                    {
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }

                    // Arrow limit: with the stock spent and more than one petal still loose, the
                    // test fails. The break leaves the switch, so the success checks below are
                    // skipped.
                    if (m_currentLevel > 0)
                    {
                        if (m_arrowsTemp.Count < 1)
                        {
                            if (m_petalObject.Count > 1)
                            {
                                m_currentTestIsCorrect = false;
                                Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                                Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                                Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                                Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                                Finish();
                                break;
                            }
                        }
                    }
                    // With petals left, input is unlocked for the next click. With none left, the
                    // colliders are removed from every button so no further click can land, and
                    // the test succeeds.
                    if (m_petalObject.Count > 0)
                    {
                        m_duringAnimation = false;
                    }
                    else
                    {
                        m_currentTestIsCorrect = true;
                        Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                }
                break;
            case "Hundred":
                m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
                // Failure look for a short Hundred group: gray branch only, and the empty slots
                // flash.
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(true);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(false);
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    if (m_arrowsTemp.Count > 0)
                    {
                        m_arrowsTemp.Remove(m_arrowsTemp[0]);
                    }

                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                    // Moves the 100 tweened petals, always the front of the list, into the hundred
                    // pool so a later merge can carry them into a thousand.
                    for (int i = 0; i < 100; ++i)
                    {
                        m_composeHundredPetalArray.Add(m_petalObject[0]);
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }

                    if (m_currentLevel > 0)
                    {
                        if (m_arrowsTemp.Count < 1)
                        {
                            if (m_petalObject.Count > 1)
                            {
                                m_currentTestIsCorrect = false;
                                Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                                Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                                Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                                Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                                Finish();
                                break;
                            }
                        }
                    }

                    // The tenth hundred group is merged into a thousand before the remaining count
                    // is checked. PetalCombining then unlocks input or finishes.
                    if (m_composeHundredArray.Count >= 10)
                    {
                        StartCoroutine(PetalCombining(temp));
                    }
                    else if (m_petalObject.Count > 0)
                    {
                        m_duringAnimation = false;
                    }
                    else
                    {
                        m_currentTestIsCorrect = true;
                        Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                }
                break;
            case "Ten":
                m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
                // Failure look for a short Ten group: the yellow centre stays hidden while the
                // empty slots flash.
                if (m_errorPetalArray.Count > 0)
                {
                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(false);
                    StartCoroutine(PetalFlicker(temp));
                }
                else
                {
                    if (m_arrowsTemp.Count > 0)
                    {
                        m_arrowsTemp.Remove(m_arrowsTemp[0]);
                    }

                    m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                    for (int i = 0; i < 10; ++i)
                    {
                        // The first ten petals of the list are the ones MovePetal tweened, so
                        // those same ten move into the ten pool.
                        m_composeTenPetalArray.Add(m_petalObject[0]);
                        m_petalObject.Remove(m_petalObject[0]);
                        m_petalPos.Remove(m_petalPos[0]);
                        m_petalRotation.Remove(m_petalRotation[0]);
                        m_petalScale.Remove(m_petalScale[0]);
                    }

                    if (m_currentLevel > 0)
                    {
                        if (m_arrowsTemp.Count < 1)
                        {
                            if (m_petalObject.Count > 1)
                            {
                                m_currentTestIsCorrect = false;
                                Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                                Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                                Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                                Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                                Finish();
                                break;
                            }
                        }
                    }

                    // Ten complete flowers are merged into a hundred by PetalCombining, which also
                    // decides whether the test has ended.
                    if (m_composeTenArray.Count >= 10)
                    {
                        StartCoroutine(PetalCombining(temp));
                    }
                    else if (m_petalObject.Count > 0)
                    {
                        m_duringAnimation = false;
                    }
                    else
                    {
                        m_currentTestIsCorrect = true;
                        Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                        Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                        Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                        Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                        Finish();
                    }
                }
                break;
            case "One":
                // Must remove the same index MovePetal tweened. m_petalObject.Count is unchanged
                // since then, so Count - m_remainder - 1 picks the same petal again.
                if (m_petalObject.Count > 10)
                {
                    int removeIndex = m_petalObject.Count - m_remainder - 1;
                    m_composeOnePetalArray.Add(m_petalObject[removeIndex]);
                    m_petalObject.Remove(m_petalObject[removeIndex]);
                    m_petalPos.Remove(m_petalPos[removeIndex]);
                    m_petalRotation.Remove(m_petalRotation[removeIndex]);
                    m_petalScale.Remove(m_petalScale[removeIndex]);
                }
                else
                {
                    m_composeOnePetalArray.Add(m_petalObject[0]);
                    m_petalObject.Remove(m_petalObject[0]);
                    m_petalPos.Remove(m_petalPos[0]);
                    m_petalRotation.Remove(m_petalRotation[0]);
                    m_petalScale.Remove(m_petalScale[0]);
                }

                // The One case has no failure branch, so the arrow is always spent here.
                if (m_arrowsTemp.Count > 0)
                {
                    m_arrowsTemp.Remove(m_arrowsTemp[0]);
                }

                if (m_currentLevel > 0)
                {
                    if (m_arrowsTemp.Count < 1)
                    {
                        if (m_petalObject.Count > 1)
                        {
                            m_currentTestIsCorrect = false;
                            Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                            Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                            Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                            Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                            Finish();
                            break;
                        }
                    }
                }

                // Ten single petals are merged into a flower. The merge can cascade into a hundred
                // and then a thousand.
                if (m_composeOneArray.Count >= 10)
                {
                    StartCoroutine(PetalCombining(temp));
                }
                else if (m_petalObject.Count > 0)
                {
                    m_duringAnimation = false;
                }
                else
                {
                    m_currentTestIsCorrect = true;
                    Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
                    Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
                    Destroy(m_tenButton.GetComponent<BoxCollider2D>());
                    Destroy(m_oneButton.GetComponent<BoxCollider2D>());
                    Finish();
                }
                break;
        }


    }

    /// <summary>
    /// Coroutine that merges the ten full groups of the clicked size into one group of the next
    /// size on the next button, then cascades upward while ten groups have built up there. For
    /// example, with 9 hundreds, 9 tens and 9 ones, a tenth One produces a ten, then a hundred,
    /// then a thousand. It ends by unlocking input or by reporting success.
    /// </summary>
    private IEnumerator PetalCombining(GameObject temp)
    {
        GameObject tempIset = null;
        int jj = 0;
        int tempNum = 0;

        switch (temp.name)
        {
            case "Hundred":
                // Ten hundred groups become a thousand group placed at the Thousand button's next
                // Pos child and hidden until the tweens end.
                tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
                m_composeThousandArray.Add(tempIset);
                tempIset.transform.SetParent(m_thousandButton.transform);
                tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
                tempIset.SetActive(false);
                jj = 0;
                tempNum = 0;
                for (int j = 1; j <= 10; ++j)
                {
                    for (int i = 0; i < 100; ++i)
                    {
                        // Pool entry k = i + (j - 1) * 100 goes to Branch j, Flower (i / 10 + 1),
                        // slot (i % 10 + 1), matching the order in which hundred groups filled the
                        // pool: entry 523 goes to Branch6/Flower3/4.
                        jj = i / 10 + 1;
                        tempNum = i + (j - 1) * 100;
                        tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                        iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                  "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                  "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                  "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                  "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                  "easeType", "linear", "time", 0.5f));
                    }
                    // Each hundred group itself also travels onto its branch position in the new
                    // thousand, so the old branch art follows the petals.
                    iTween.MoveTo(m_composeHundredArray[j - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).position.x,
                                                                  "y", tempIset.transform.Find("Branch" + j.ToString()).position.y,
                                                                  "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_composeHundredArray[j - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).lossyScale.x,
                                                                  "y", tempIset.transform.Find("Branch" + j.ToString()).lossyScale.y,
                                                                  "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_composeHundredArray[j - 1], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).eulerAngles.z,
                                                                  "easeType", "linear", "time", 0.5f));
                }
                // After the 0.5 s tweens, the thousand is shown green and the ten old hundred
                // groups are destroyed. Their petals are unaffected because they are parented to
                // m_petalParent, not to the groups.
                yield return new WaitForSeconds(0.5f);
                m_composeHundredPetalArray.Clear();
                tempIset.SetActive(true);
                m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                for (int i = 1; i <= 10; ++i)
                {
                    Destroy(m_composeHundredArray[i - 1]);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(false);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(true);
                }

                m_composeHundredArray.Clear();
                break;
            case "Ten":
                // Ten flower groups become one hundred group on the Hundred button. Only the
                // flower frames are destroyed; their petals stay in m_composeTenPetalArray.
                tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                m_composeHundredArray.Add(tempIset);
                tempIset.transform.SetParent(m_hundredButton.transform);
                tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
                tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
                tempIset.SetActive(false);
                for (int i = 0; i < 10; ++i)
                {
                    Destroy(m_composeTenArray[i]);
                }

                jj = 0;
                // Pool entry i goes to Flower (i / 10 + 1), slot (i % 10 + 1), and is also
                // appended to the hundred pool so a later thousand merge can reach it.
                for (int i = 0; i < 100; ++i)
                {
                    jj = i / 10 + 1;
                    iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                  "y", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                  "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                  "y", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                  "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                  "easeType", "linear", "time", 0.5f));
                    m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
                }
                yield return new WaitForSeconds(0.5f);
                m_composeTenArray.Clear();
                m_composeTenPetalArray.Clear();
                tempIset.SetActive(true);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                // A short pause after the new hundred appears, before checking whether it was the
                // tenth.
                yield return new WaitForSeconds(0.25f);
                // Same thousand merge as the Hundred case, using the hundred pool that now holds
                // 1000 petals.
                if (m_composeHundredArray.Count >= 10)
                {
                    tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
                    m_composeThousandArray.Add(tempIset);
                    tempIset.transform.SetParent(m_thousandButton.transform);
                    tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                    tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
                    tempIset.SetActive(false);
                    jj = 0;
                    tempNum = 0;
                    for (int j = 1; j <= 10; ++j)
                    {
                        for (int i = 0; i < 100; ++i)
                        {
                            jj = i / 10 + 1;
                            tempNum = i + (j - 1) * 100;
                            tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                        }
                        iTween.MoveTo(m_composeHundredArray[j - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).position.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_composeHundredArray[j - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_composeHundredArray[j - 1], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);
                    m_composeHundredPetalArray.Clear();
                    tempIset.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                    for (int i = 1; i <= 10; i++)
                    {
                        Destroy(m_composeHundredArray[i - 1]);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(true);
                    }
                    m_composeHundredArray.Clear();
                }
                break;
            case "One":
                // Ten single-petal groups become one flower on the Ten button. Each single group
                // object is destroyed, and its petal moves to slot i + 1 and into the ten pool.
                tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
                m_composeTenArray.Add(tempIset);
                tempIset.transform.SetParent(m_tenButton.transform);
                tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
                tempIset.transform.localScale = m_tenButton.transform.Find("Flower").localScale;
                tempIset.SetActive(false);
                for (int i = 0; i < 10; ++i)
                {
                    if (m_composeOnePetalArray.Count > i)
                    {
                        Destroy(m_composeOneArray[i]);
                        m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);
                        iTween.MoveTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).position.x,
                                                                      "y", tempIset.transform.Find((i + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find((i + 1).ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find((i + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_composeOnePetalArray[i], iTween.Hash("z", tempIset.transform.Find((i + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                    }
                }
                yield return new WaitForSeconds(0.5f);
                m_composeOneArray.Clear();
                m_composeOnePetalArray.Clear();
                tempIset.SetActive(true);
                m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
                // Cascades into a hundred when this flower is the tenth, using the same steps as
                // the Ten case.
                if (m_composeTenArray.Count >= 10)
                {
                    tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
                    m_composeHundredArray.Add(tempIset);
                    tempIset.transform.SetParent(m_hundredButton.transform);
                    tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
                    tempIset.transform.localScale = m_hundredButton.transform.Find("Branch").localScale;
                    tempIset.SetActive(false);
                    for (int i = 0; i < 10; ++i)
                    {
                        Destroy(m_composeTenArray[i]);
                    }

                    jj = 0;
                    for (int i = 0; i < 100; ++i)
                    {
                        jj = i / 10 + 1;
                        iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                      "y", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                        m_composeHundredPetalArray.Add(m_composeTenPetalArray[i]);
                    }
                    yield return new WaitForSeconds(0.5f);
                    m_composeTenArray.Clear();
                    m_composeTenPetalArray.Clear();
                    tempIset.SetActive(true);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
                    m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
                }
                // Waits 0.25 s after the ten and optional hundred step, then cascades into a
                // thousand if ten hundred groups now exist.
                yield return new WaitForSeconds(0.25f);
                if (m_composeHundredArray.Count >= 10)
                {
                    tempIset = Instantiate(m_thousandButton.transform.Find("FlowerNursery").gameObject);
                    m_composeThousandArray.Add(tempIset);
                    tempIset.transform.SetParent(m_thousandButton.transform);
                    tempIset.transform.position = m_thousandButton.transform.Find("Pos" + m_composeThousandArray.Count.ToString()).position;
                    tempIset.transform.localScale = m_thousandButton.transform.Find("FlowerNursery").localScale;
                    tempIset.SetActive(false);
                    jj = 0;
                    tempNum = 0;
                    for (int j = 1; j <= 10; j++)
                    {
                        for (int i = 0; i < 100; ++i)
                        {
                            jj = i / 10 + 1;
                            tempNum = i + (j - 1) * 100;
                            tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            iTween.MoveTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_composeHundredPetalArray[tempNum], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_composeHundredPetalArray[tempNum], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).Find("Flower" + jj.ToString()).Find((i % 10 + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                        }
                        iTween.MoveTo(m_composeHundredArray[j - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).position.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).position.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_composeHundredArray[j - 1], iTween.Hash("x", tempIset.transform.Find("Branch" + j.ToString()).lossyScale.x,
                                                                      "y", tempIset.transform.Find("Branch" + j.ToString()).lossyScale.y,
                                                                      "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_composeHundredArray[j - 1], iTween.Hash("z", tempIset.transform.Find("Branch" + j.ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);
                    m_composeHundredPetalArray.Clear();
                    tempIset.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Green").gameObject.SetActive(true);
                    m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("White").gameObject.SetActive(false);
                    for (int i = 1; i <= 10; ++i)
                    {
                        Destroy(m_composeHundredArray[i - 1]);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GrayBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("RedBranch").gameObject.SetActive(false);
                        m_composeThousandArray[m_composeThousandArray.Count - 1].transform.Find("Branch" + i.ToString()).Find("GreenBranch").gameObject.SetActive(true);
                    }
                    m_composeHundredArray.Clear();
                }
                break;
        }

        // Without this unlock no further click is accepted. An empty list means the merge used up
        // the last petals, so the test succeeds.
        if (m_petalObject.Count > 0)
        {
            m_duringAnimation = false;
        }
        else
        {
            Destroy(m_thousandButton.GetComponent<BoxCollider2D>());
            Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
            Destroy(m_tenButton.GetComponent<BoxCollider2D>());
            Destroy(m_oneButton.GetComponent<BoxCollider2D>());
            m_currentTestIsCorrect = true;
            Finish();
        }
    }

    /// <summary>
    /// Failure animation. The error slots blink red and white four times, 0.2 s each, for 1.6 s in
    /// total. The spent arrow is restored. The failed group then carries the loose petals it
    /// captured downward, after which every loose petal snaps back to its recorded spawn pose and
    /// the group is destroyed. One clicks never reach this coroutine.
    /// </summary>
    private IEnumerator PetalFlicker(GameObject temp)
    {
        int flickerNum = 4;

        while (flickerNum > 0)
        {
            flickerNum--;
            for (int i = 0; i < m_errorPetalArray.Count; ++i)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < m_errorPetalArray.Count; ++i)
            {
                m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
        }

        // Emptied so that the next click's error check starts clean.
        m_errorPetalArray.Clear();

        // Undoes the arrow animation from the click, because a failed group spends no arrow.
        if (m_arrowsTemp.Count > 0)
        {
            iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));
            iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 0.5f));
        }

        switch (temp.name)
        {
            case "Thousand":
                for (int i = 0; i < m_petalObject.Count; ++i)
                {
                    // The loose petals are parented to the failed group so they ride along with
                    // its move down.
                    m_petalObject[i].transform.SetParent(m_composeThousandArray[m_composeThousandArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeThousandArray[m_composeThousandArray.Count - 1], iTween.Hash("x", 0, "y", -3.5f, "easeType", "linear", "time", 0.5f));
                // Waits 0.6 s so the 0.5 s move has finished before the petals are detached.
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < m_petalObject.Count; ++i)
                {
                    // Reparents each petal and restores its pose from the parallel lists, which
                    // still line up because the failed group removed nothing from m_petalObject.
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);
                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }
                Destroy(m_composeThousandArray[m_composeThousandArray.Count - 1]);
                m_composeThousandArray.Remove(m_composeThousandArray[m_composeThousandArray.Count - 1]);
                break;
            case "Hundred":
                for (int i = 0; i < m_petalObject.Count; ++i)
                {
                    m_petalObject[i].transform.SetParent(m_composeHundredArray[m_composeHundredArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count - 1], iTween.Hash("x", 0, "y", -4.0f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < m_petalObject.Count; ++i)
                {
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);
                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }
                Destroy(m_composeHundredArray[m_composeHundredArray.Count - 1]);
                m_composeHundredArray.Remove(m_composeHundredArray[m_composeHundredArray.Count - 1]);
                break;
            case "Ten":
                for (int i = 0; i < m_petalObject.Count; ++i)
                {
                    m_petalObject[i].transform.SetParent(m_composeTenArray[m_composeTenArray.Count - 1].transform);
                }
                iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count - 1], iTween.Hash("x", 0, "y", -4.0f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
                for (int i = 0; i < m_petalObject.Count; ++i)
                {
                    m_petalObject[i].transform.SetParent(m_petalParent.transform);
                    m_petalObject[i].transform.position = m_petalPos[i];
                    m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
                    m_petalObject[i].transform.localScale = m_petalScale[i];
                }
                Destroy(m_composeTenArray[m_composeTenArray.Count - 1]);
                m_composeTenArray.Remove(m_composeTenArray[m_composeTenArray.Count - 1]);
                break;
        }

        // Failure never ends the test; the player may try another button.
        m_duringAnimation = false;
    }
    #endregion
}
