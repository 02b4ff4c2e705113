using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// The script is about how to 'play' the second Section. It attaches to the container object 'Section2
/// This script inherents from SectionManager, and loads the resource of the section from asset bundle, and then build the UI to the scene.
/// Also it defines how does the section react to the mouse actions. Mostly, how dose the character react. An additional part is how to
/// measure the score of the user getting right answer.
/// </summary>
public class ThrowTheCoinOnBothSidesManager : SectionManager
{
    #region variables
    /// <summary>
    /// Sprite for background.
    /// </summary>
    Sprite m_BGPrefab;
    /// <summary>
    /// GameObject for top part of UI.
    /// </summary>
    GameObject m_topPrefab;
    /// <summary>
    /// GameObject for choices.
    /// </summary>
    GameObject m_choicePrefab;
    /// <summary>
    /// Instance of the top part of UI.
    /// </summary>
    GameObject m_top;
    /// <summary>
    /// Instance of the choices.
    /// </summary>
    GameObject m_choice;
    /// <summary>
    /// GameObject for clicking
    /// </summary>
    GameObject m_clickObject;
    /// <summary>
    /// It is a list contain all the choice including correct and wrong
    /// </summary>
    List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// The index of current test.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Indicates whether is correct in current check.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// If play the animation, it will be true.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// The maximum of tests in one game.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// The index of current level.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// This bool value controls if the redo button can be clicked.
    /// </summary>
    bool m_controlRedo;
    /// <summary>
    /// This bool value controls the object dragging.
    /// </summary>
    bool m_controlUpdate;
    /// <summary>
    /// To record the first click on choice object.
    /// </summary>
    Vector3 m_choicePos;
    /// <summary>
    /// We need m_pos to determine the position where we need to put the choice.
    /// </summary>
    List<Vector3>[] m_pos;
    /// <summary>
    /// Horizontal distance in world units from the held card's position to the pointer at press
    /// time, set in MouseActions and subtracted in Update so the card keeps its grab point instead
    /// of jumping its centre under the pointer; a card at x 2 grabbed at x 2.3 gives 0.3.
    /// </summary>
    float m_offSetX;
    /// <summary>
    /// Vertical counterpart of m_offSetX, computed and used the same way.
    /// </summary>
    float m_offSetY;
    #endregion


    /// <summary>
    /// Order matters: LoadFont and InitGameVariables both read the prefabs that LoadAssetBundle
    /// fetches, and BuildSectionUI needs m_pos from InitGameVariables and m_currentTest reset to
    /// the first test.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Moves the held card only while m_controlUpdate is set, between a press and a release on a
    /// card in MouseActions. The z given to ScreenToWorldPoint is a distance from the camera, so
    /// with a camera at z -10 the point lands on z 0.
    /// </summary>
    void Update()
    {
        if (!p_blocked && m_controlUpdate)
        {
            Vector3 wp = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
            Vector3 touchPos = Camera.main.ScreenToWorldPoint(wp);
            float width = m_clickObject.GetComponent<Renderer>().bounds.size.x;
            float height = m_clickObject.GetComponent<Renderer>().bounds.size.y;
            // The card moves only if a box of its size centred on the pointer (not on the offset
            // position it moves to) stays inside x -8..8 and y -6..5.2; otherwise it is left where
            // it was that frame rather than clamped, e.g. width 2 with the pointer at x 7.5
            // reaches 8.5 and blocks the move.
            if ((touchPos.x - width * 0.5f) > -8f && (touchPos.x + width * 0.5f) < 8f && (touchPos.y - height * 0.5f) > -6f && (touchPos.y + height * 0.5f) < 5.2f)
            {
                m_clickObject.transform.position = touchPos - new Vector3(m_offSetX, m_offSetY, 0);
            }
        }
    }

    /// <summary>
    /// Every later setup step reads these three fields, so this must run before LoadFont,
    /// InitGameVariables and BuildSectionUI.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_topPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Top");
        m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Choice");
    }

    /// <summary>
    /// Writes the font and its material into the prefabs themselves rather than into instances, so
    /// each clone made by BuildSectionUI starts with them. Choice children are found by their index
    /// names "0", "1" and so on; a path that does not exist makes Find return null and the
    /// GetComponent call throw.
    /// </summary>
    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;


        for (int i = 0; i < m_choicePrefab.transform.childCount; i++)
        {
            m_choicePrefab.transform.Find(i+ "/Num").GetComponent<TextMesh>().font = font;
            m_choicePrefab.transform.Find(i + "/Num").GetComponent<MeshRenderer>().material = font.material;

            for (int j = 0; j < m_choicePrefab.transform.Find(i + "/Num").childCount; j++)
            {
                m_choicePrefab.transform.Find(i + "/Num/"+ j).GetComponent<TextMesh>().font = font;
                m_choicePrefab.transform.Find(i + "/Num/" + j).GetComponent<MeshRenderer>().material = font.material;
            }
        }

        // In the top prefab, Description holds one child per level and each of those one child per
        // test, each test carrying a Unit text and a Num text whose numbered children are patched
        // too.
        for (int i = 0; i < m_topPrefab.transform.Find("Description").childCount; i++)
        {
            for (int j = 0; j < m_topPrefab.transform.Find("Description/" + i).childCount; j++)
            {
                m_topPrefab.transform.Find("Description/" + i + "/" + j).GetComponent<TextMesh>().font = font;
                m_topPrefab.transform.Find("Description/" + i + "/" + j).GetComponent<MeshRenderer>().material = font.material;

                m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Unit").GetComponent<TextMesh>().font = font;
                m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Unit").GetComponent<MeshRenderer>().material = font.material;

                m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Num").GetComponent<TextMesh>().font = font;
                m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Num").GetComponent<MeshRenderer>().material = font.material;

                for (int k = 0; k < m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Num").childCount; k++)
                {
                    m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Num/"+k).GetComponent<TextMesh>().font = font;
                    m_topPrefab.transform.Find("Description/" + i + "/" + j + "/Num/" + k).GetComponent<MeshRenderer>().material = font.material;
                }
            }
        }
    }

    /// <summary>
    /// This function is to initialize the game variables
    /// </summary>
    protected override void InitGameVariables()
    {
        // Level 1 has 6 tests, level 2 has 8, and any other level, level 0 included, keeps the
        // field default of 7.
        m_currentLevel = GameController.Instance.currentLevel;

        if (m_currentLevel == 1)
        {
            m_maxTest = 6;
        }
        else if (m_currentLevel == 2)
        {
            m_maxTest = 8;
        }

        // m_pos holds, for each test, the four world positions the choice cards take, so a test's
        // layout is fixed for the whole run and a redo shows the same layout again.
        m_pos = new List<Vector3>[m_maxTest];
        int index = 0;

        for (int i = 0; i < m_maxTest; i++)
        {
            m_pos[i] = new List<Vector3>();
            for (int j = 0; j < 4; j++)
            {
                // Draws a child index (the integer Random.Range excludes its upper bound) and
                // redraws while that child's position is already taken, so each list is a random
                // ordering of four distinct child positions. The loop only ends if there are at
                // least four children at distinct positions, and BuildSectionUI reads one entry
                // per child, so the choice prefab needs exactly four children.
                index = Random.Range(0, m_choicePrefab.transform.childCount);

                while (m_pos[i].Contains(m_choicePrefab.transform.Find(index + "").position))
                {
                    index = Random.Range(0, m_choicePrefab.transform.childCount);
                }

                m_pos[i].Add(m_choicePrefab.transform.Find(index + "").position);
            }
        }
    }

    /// <summary>
    /// This function is to build the UI of the section
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Build BG in middle
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Keeps the player's x but fixes its height at -3.85.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.85f, 0);

        // Build subject

        m_top = Instantiate(m_topPrefab);
        m_top.name = "Top";
        // Only the question for the current level and test is activated, so Description needs a
        // child for every test index below m_maxTest at the current level.
        m_top.transform.Find("Description/" + m_currentLevel + "/" + m_currentTest).gameObject.SetActive(true);

        // Build choices

        m_choice = Instantiate(m_choicePrefab);
        m_choice.name = "Choice";

        // Each card takes its shuffled position from m_pos and is appended to m_choiceList, which
        // NewTest clears before calling this again so the list never holds destroyed cards.
        for (int i = 0; i < m_choice.transform.childCount; i++)
        {
            m_choice.transform.Find(i + "").position = m_pos[m_currentTest][i];
            m_choiceList.Add(m_choice.transform.Find(i + "").gameObject);

            // A whole-number card keeps Num's own renderer and text; a fraction card hides that
            // renderer, activates sub-texts 0, 1 and 2, and writes the numerator into 0 and the
            // denominator into 2. MouseActions tells the two kinds apart by whether Num's renderer
            // is enabled. At level 0, children 0 to 3 read 1/2, 1, 2 and 1/4.
            if (m_currentLevel ==0)
            {
                if (i == 0)
                {
                    m_choice.transform.Find(i + "/Num").GetComponent<MeshRenderer>().enabled = false;
                    m_choice.transform.Find(i + "/Num/0").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/1").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/2").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/0").GetComponent<TextMesh>().text = "1";
                    m_choice.transform.Find(i + "/Num/2").GetComponent<TextMesh>().text = "2";
                }
                else if (i == m_choice.transform.childCount - 1)
                {
                    m_choice.transform.Find(i + "/Num").GetComponent<MeshRenderer>().enabled = false;
                    m_choice.transform.Find(i + "/Num/0").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/1").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/2").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/0").GetComponent<TextMesh>().text = "1";
                    m_choice.transform.Find(i + "/Num/2").GetComponent<TextMesh>().text = "4";
                }
                else
                {
                    m_choice.transform.Find(i + "/Num").GetComponent<TextMesh>().text = "" + i;
                }
            }
            else if (m_currentLevel == 1)
            {
                // Level 1 gives child 0 the whole number 1 and children 1 to 3 the fractions 1/2,
                // 1/3 and 1/4.
                if (i == 0)
                {
                    m_choice.transform.Find(i + "/Num").GetComponent<TextMesh>().text = "1";
                }
                else
                {
                    m_choice.transform.Find(i + "/Num").GetComponent<MeshRenderer>().enabled = false;
                    m_choice.transform.Find(i + "/Num/0").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/1").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/2").gameObject.SetActive(true);
                    m_choice.transform.Find(i + "/Num/0").GetComponent<TextMesh>().text = "1";
                    m_choice.transform.Find(i + "/Num/2").GetComponent<TextMesh>().text = "" + (i + 1);
                }
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 gives every card a fraction over 8, so children 0 to 3 read 1/8, 2/8,
                // 3/8 and 4/8.
                m_choice.transform.Find(i + "/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find(i + "/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find(i + "/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find(i + "/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find(i + "/Num/0").GetComponent<TextMesh>().text = "" + (i + 1);
                m_choice.transform.Find(i + "/Num/2").GetComponent<TextMesh>().text = "8";
            }
        }
    }

    /// <summary>
    /// handles the actions made by mouse.
    /// If player clicks on redo button, then redo this test.
    /// If player drags a choice, then start to check whether the choice is placed correctly on release. If not, the choice goes back to where it was.
    /// </summary>
    /// <param name="sender">Object.</param>
    /// <param name="eventString">Event string.</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is ignored while the short tablet pause from Sleep is running.
        if (m_duringAnimation)
        {
            return;
        }

        // Once a right answer is placed, the return-to-levels, info and gold buttons are swallowed
        // here before the base handler sees them.
        if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }     
        }
        
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo reacts only on press and only while no right answer is placed.
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }

        for (int i = 0; i < m_choiceList.Count; i++)
        {
            if (sender == m_choiceList[i] && eventString == "enter")
            {
                // The hover highlight is shown only on non-tablet devices; on tablets the press
                // below shows it and the release hides it.
                if (!ResourceManager.Instance.isTablet)
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
            }

            if (sender == m_choiceList[i] && eventString == "exit")
            {
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
            }

            if (ResourceManager.Instance.isTablet)
            {
                if (sender == m_choiceList[i] && eventString == "down")
                {
                    // A tablet press sets m_duringAnimation so further events are ignored until
                    // Sleep clears it; the same press also goes on to start the drag below.
                    m_duringAnimation = true;
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                    StartCoroutine(Sleep());
                }
            }

            if (sender == m_choiceList[i] && (eventString == "down"))
            {
                // Saves the card's position so a wrong drop can return it, then switches off every
                // card's collider and OnMouseAction component, the held card's included, so no
                // other card reacts during the drag.
                m_choicePos = m_choiceList[i].transform.position;
                m_clickObject = m_choiceList[i];

                for (int j = 0; j < m_choiceList.Count; j++)
                {
                    m_choiceList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceList[j].GetComponent<OnMouseAction>().enabled = false;
                }

                // Lifts the held card above the others: sprite to 5, highlight to 6, and each
                // number text gets a new SetSortingOrder at 6 in place of the old one. The
                // wrong-drop branch sets these back down to 1, 2 and 4.
                m_choiceList[i].GetComponent<SpriteRenderer>().sortingOrder = 5;
                m_choiceList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;

                Destroy(m_choiceList[i].transform.Find("Num").GetComponent<SetSortingOrder>());
                Destroy(m_choiceList[i].transform.Find("Num/0").GetComponent<SetSortingOrder>());
                Destroy(m_choiceList[i].transform.Find("Num/1").GetComponent<SetSortingOrder>());
                Destroy(m_choiceList[i].transform.Find("Num/2").GetComponent<SetSortingOrder>());

                m_choiceList[i].transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                m_choiceList[i].transform.Find("Num/0").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                m_choiceList[i].transform.Find("Num/1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;
                m_choiceList[i].transform.Find("Num/2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 6;

                Vector3 wp = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(wp);
                m_offSetX = touchPos.x - m_clickObject.transform.position.x;
                m_offSetY = touchPos.y - m_clickObject.transform.position.y;

                m_controlUpdate = true;
            }

            if (sender == m_choiceList[i] && eventString == "up")
            {
                // Stops Update from moving the card before its final position is judged.
                m_controlUpdate = false;

                if (ResourceManager.Instance.isTablet)
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                }

                // The drop slot is the Num text of the current question in the top instance.
                Vector3 target = m_top.transform.Find("Description/"+m_currentLevel+"/"+m_currentTest+"/Num").position;
                Vector3 click = m_choiceList[i].transform.position;
                float res=0;
                bool isCase=false;
                bool isRightCase=false;

                // An enabled Num renderer marks a whole-number card whose value is its text;
                // otherwise the value is numerator over denominator, e.g. "3" and "8" give 0.375.
                // The expected values below (2, 1, 0.5, 0.25, 0.125, 0.375) are exact binary
                // fractions, so the == tests match these divisions exactly.
                if (m_choiceList[i].transform.Find("Num").GetComponent<MeshRenderer>().enabled)
                {
                    isCase = true;
                    res = float.Parse(m_choiceList[i].transform.Find("Num").GetComponent<TextMesh>().text);
                }
                else
                {
                    res = float.Parse(m_choiceList[i].transform.Find("Num/0").GetComponent<TextMesh>().text) / float.Parse(m_choiceList[i].transform.Find("Num/2").GetComponent<TextMesh>().text);
                }

                if (m_currentLevel == 0)
                {
                    // Level 0 expects 2 for test 0, 1 for tests 1 and 2, and 1/2 for every later
                    // test.
                    if ((m_currentTest == 0 && res == 2) || ((m_currentTest == 1 || m_currentTest == 2) && res == 1) || (m_currentTest>2 && res==0.5f))
                    {
                        isRightCase = true;
                    }
                }
                else if (m_currentLevel==1)
                {
                    // Level 1 expects 1/2 when the test index leaves remainder 2 mod 3 (tests 2
                    // and 5) and 1/4 otherwise (tests 0, 1, 3 and 4).
                    if ((m_currentTest % 3 == 2 && res == 0.5f) || (m_currentTest % 3 != 2 && res == 0.25f))
                    {
                        isRightCase = true;
                    }
                }
                else if (m_currentLevel == 2)
                {
                    // Level 2 expects 1/8 for tests 0, 1, 4 and 5 (remainder 0 or 1 mod 4) and 3/8
                    // for tests 2, 3, 6 and 7.
                    if ((m_currentTest % 4 < 2 && res == 0.125f) || (m_currentTest % 4 > 1 && res == 0.375f))
                    {
                        isRightCase = true;
                    }
                }



                // The card's centre must lie within 0.5 of the slot sideways and from 0.2 below to
                // 0.5 above it; with the slot at (0, 3) that is x -0.5..0.5 and y 2.8..3.5. A
                // right value dropped elsewhere, or a wrong value dropped on the slot, takes the
                // else branch.
                if ((click.x > target.x - 0.5f) && (click.x < target.x + 0.5f) && (click.y < target.y + 0.5f) && (click.y > target.y - 0.2f) && isRightCase)
                {
                    // m_controlRedo now blocks redo and the navigation buttons. A whole-number
                    // card moves as a whole onto the slot, while a fraction card moves its three
                    // sub-texts onto the slot's matching children. Colliders stay off, so the
                    // placed card cannot be dragged again.
                    m_controlRedo = true;
                    m_choiceList[i].GetComponent<SpriteRenderer>().enabled = false;
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                    if (isCase)
                    {
                        m_choiceList[i].transform.position = target;
                    }
                    else
                    {
                        m_choiceList[i].transform.Find("Num/0").position = m_top.transform.Find("Description/" + m_currentLevel + "/" + m_currentTest + "/Num/0").position;
                        m_choiceList[i].transform.Find("Num/1").position = m_top.transform.Find("Description/" + m_currentLevel + "/" + m_currentTest + "/Num/1").position;
                        m_choiceList[i].transform.Find("Num/2").position = m_top.transform.Find("Description/" + m_currentLevel + "/" + m_currentTest + "/Num/2").position;
                    }

                    // Hides every other card so only the answer remains.
                    for (int j = 0; j < m_choiceList.Count; j++)
                    {
                        if(i!=j)
                        {
                            m_choiceList[j].SetActive(false);
                        }
                    }

                    // Finish reads this flag, so it must be set before the call.
                    m_currentTestIsCorrect = true;
                    Finish();
                }
                else
                {
                    // A wrong drop does not call Finish: the card goes back to where the press
                    // found it and every card is re-enabled for another try.
                    m_controlRedo = false;
                    m_choiceList[i].transform.position = m_choicePos;
                    for (int j = 0; j < m_choiceList.Count; j++)
                    {
                        m_choiceList[j].GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceList[j].GetComponent<OnMouseAction>().enabled = true;
                    }

                    // Lowers the card to sort orders 1, 2 and 4, below the 5 and 6 used while
                    // dragging.
                    m_choiceList[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
                    m_choiceList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 2;

                    Destroy(m_choiceList[i].transform.Find("Num").GetComponent<SetSortingOrder>());
                    Destroy(m_choiceList[i].transform.Find("Num/0").GetComponent<SetSortingOrder>());
                    Destroy(m_choiceList[i].transform.Find("Num/1").GetComponent<SetSortingOrder>());
                    Destroy(m_choiceList[i].transform.Find("Num/2").GetComponent<SetSortingOrder>());

                    m_choiceList[i].transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                    m_choiceList[i].transform.Find("Num/0").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                    m_choiceList[i].transform.Find("Num/1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                    m_choiceList[i].transform.Find("Num/2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                }
            }
        }
    }

    /// <summary>
    /// This function is to redo this current test.
    /// </summary>
    void RedoCurrentTest()
    {
        // m_currentTest is unchanged, so the same question is rebuilt, with its layout taken again
        // from m_pos.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Destory old instantiate object, and rebuilt a new one.
    /// </summary>
    protected override void NewTest()
    {
        // Destroy removes the old instances at the end of the frame, and the list is cleared
        // because BuildSectionUI appends to it. After Finish has advanced m_currentTest this
        // builds the next question, otherwise it repeats the current one; clearing both flags
        // reopens input and the redo and navigation buttons.
        Destroy(m_top);
        Destroy(m_choice);

        m_choiceList.Clear();

        BuildSectionUI();

        m_duringAnimation = false;
        m_controlRedo = false;
    }

    /// <summary>
    /// This goes with else branch at Finish function.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        // Forwards to the base class without further work.
        base.UpdatePlayerOnFailure();
    }


    /// <summary>
    /// It is to measure whether the user is correct or wrong.
    /// </summary>
    void Finish()
    {
        // m_currentTest is advanced before progress is computed, so the fraction counts the test
        // just solved, and the float casts keep the division from truncating; at level 1 with 6
        // tests, solving test index 2 sets m_currentTest to 3 and passes 0.5.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float index = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(index);
        }
        else
        {
            // Reports to the player and the status bar without advancing the test.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits for a while, then calls OnTestFinished().
    /// </summary>
    /// <returns>The on failure.</returns>
    IEnumerator WaitOnFailure()
    {
        // Pauses one second before calling OnTestFinished.
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Clears the flag a tablet press sets; WaitForSeconds resumes no earlier than a later frame,
    /// so input stays blocked for at least one frame.
    /// </summary>
    IEnumerator Sleep()
    {
        yield return new WaitForSeconds(0.005f);
        m_duringAnimation = false;
    }
}
