/*
 * A fraction number-line exercise with seven tests. Each test draws a target fraction from the
 * current level, then builds a number line, six answer choices and one yellow piece per choice,
 * plus a faded ladder standing at the target point. Committing answer i keeps pieces 0..i, and
 * MyAnimation slides them onto the line one at a time. If the kept count equals the numerator, the
 * player walks to the ladder and climbs down; otherwise the beacon marks the point reached. Finish
 * reports the result, and NewTest tears the scene down and rebuilds it for the current value of
 * m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FactionOnTheNumberLineJiJiCycleManager : SectionManager {
    private GameObject m_line;
    private GameObject m_yellowSquare;
    private GameObject m_choiceBorder;
    private GameObject m_parent;
    private GameObject m_squareParent;
    private GameObject m_ladder;
    /// <summary>
    /// On tablets, the choice tapped and waiting for the confirm button; null when no selection is
    /// pending.
    /// </summary>
    private GameObject m_clickObj;

    private Sprite m_BGPrefab;
    private GameObject m_linePrefab;
    private GameObject m_yellowSquarePrefab;
    private GameObject m_choiceBorderPrefab;
    private GameObject m_ladderPrefab;

    /// <summary>
    /// The two lists are index-matched: choice i and piece i share the name "i" and the same
    /// position, so answer i means i + 1 pieces.
    /// </summary>
    private List<GameObject> m_choiceborderList = new List<GameObject>();
    private List<GameObject> m_squareList = new List<GameObject>();
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();

    private int m_currentLevel;
    private int m_currentTest;
    /// <summary>
    /// Sets both the number of tests and the array lengths; progress is m_currentTest / 7.
    /// </summary>
    private const int m_maxTest = 7;
    private int[] m_denoNum;
    private int[] m_numerNum;
    private float m_yPos;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when an answer is committed so MouseActions ignores every event until NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// LoadAssetBundle must run before LoadFont, which edits the loaded prefabs. InitGameVariables
    /// must run before BuildSectionUI, which indexes the fraction arrays by m_currentTest.
    /// </summary>
    private void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update() {
    }

    protected override void LoadAssetBundle() {
        m_BGPrefab = p_assetBundle.LoadAsset("BG_section1_1") as Sprite;
        m_linePrefab = p_assetBundle.LoadAsset("Section1_1_Line") as GameObject;
        m_yellowSquarePrefab = p_assetBundle.LoadAsset("Section1_1_YellowSquare") as GameObject;
        m_choiceBorderPrefab = p_assetBundle.LoadAsset("Section1_1_ChoiceBorder") as GameObject;
        m_ladderPrefab = p_assetBundle.LoadAsset("Section1_1_Ladder") as GameObject;
    }

    protected void LoadFont() {
        Font mFont = ResourceManager.Instance.defaultChineseFont;
        // Patches the font on the prefabs themselves, so every instance made later already carries
        // it; only Point0..Point3 are patched here.
        for (int m_pos = 0; m_pos < 4; m_pos++) {
            m_linePrefab.transform.Find("Point" + m_pos).Find("Num").GetComponent<TextMesh>().font = mFont;
            m_linePrefab.transform.Find("Point" + m_pos).Find("Num").GetComponent<MeshRenderer>().material = mFont.material;
        }

        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = mFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = mFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = mFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = mFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = mFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = mFont.material;
    }

    /// <summary>
    /// Level picks the denominator: 1 for level 0, 2 for level 1, 4 for level 2 and 3 for level 3;
    /// any other level leaves both arrays at zero. The denominator is the same for all seven tests
    /// of a level.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;

        m_denoNum = new int[m_maxTest];
        m_numerNum = new int[m_maxTest];
        for (int m_pos = 0; m_pos < m_maxTest; m_pos++) {
            if (m_currentLevel == 0) {
                m_denoNum[m_pos] = 1;
                // Random.Range with ints excludes the upper bound, so this gives numerators 1..4.
                m_numerNum[m_pos] = Random.Range(1, 5);

                if (m_pos != 0) {
                    // A numerator equal to the previous one is rerolled once only, so the same
                    // value can still appear twice in a row.
                    if (m_numerNum[m_pos] == m_numerNum[m_pos - 1]) {
                        m_numerNum[m_pos] = Random.Range(1, 5);
                    }
                }

            } else if (m_currentLevel == 1) {
                m_denoNum[m_pos] = 2;
                m_numerNum[m_pos] = Random.Range(1, 6);

                if (m_pos != 0) {
                    if (m_numerNum[m_pos] == m_numerNum[m_pos - 1]) {
                        m_numerNum[m_pos] = Random.Range(1, 5);
                    }
                }

            } else if (m_currentLevel == 2) {
                m_denoNum[m_pos] = 4;
                m_numerNum[m_pos] = Random.Range(1, 6);

                if (m_pos != 0) {
                    if (m_numerNum[m_pos] == m_numerNum[m_pos - 1]) {
                        m_numerNum[m_pos] = Random.Range(1, 6);
                    }
                }

            } else if (m_currentLevel == 3) {
                m_denoNum[m_pos] = 3;
                m_numerNum[m_pos] = Random.Range(1, 6);

                if (m_pos != 0) {
                    if (m_numerNum[m_pos] == m_numerNum[m_pos - 1]) {
                        m_numerNum[m_pos] = Random.Range(1, 6);
                    }
                }

            }
        }
    }

    //data initialize
    protected override void BuildSectionUI() {
        // The confirm button stays hidden until a tablet user selects a choice.
        ChangeiOSConfirmButton(false);

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        m_line = Instantiate(m_linePrefab);
        m_line.name = "Line";
        m_line.transform.position = new Vector3(0f, -1f, 0f);
        // The line is display-only; removing its collider and mouse handler leaves the choices as
        // the click targets.
        Destroy(m_line.GetComponent<BoxCollider2D>());
        Destroy(m_line.GetComponent<OnMouseAction>());
        // For fractional levels Point4 is hidden and Point0..Point3 are spaced one unit of 3.2
        // apart, at x = -4.8, -1.6, 1.6 and 4.8. Level 0 keeps the prefab's own spacing.
        if (m_currentLevel != 0) {
            m_line.transform.Find("Point4").gameObject.SetActive(false);
            for (int m_pos = 0; m_pos < 4; m_pos++) {
                m_line.transform.Find("Point" + m_pos).position = new Vector3(-4.8f + m_pos * 3.2f, m_line.transform.Find("Point" + m_pos).position.y, 0f);
            }
        }

        // This first piece is the starting platform left of the line at x = -8. Dividing the
        // target width by the current bounds width scales it to 2 units at level 0 and 3.2 units
        // otherwise.
        m_yellowSquare = Instantiate(m_yellowSquarePrefab);
        m_yellowSquare.name = "YellowSquare";
        m_yellowSquare.GetComponent<SpriteRenderer>().enabled = false;
        m_yellowSquare.transform.Find("Bg").gameObject.SetActive(true);
        
        // Raising the centre by half the height puts the piece's bottom edge on the line's y.
        m_yellowSquare.transform.position = new Vector3(-8f, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f, 0f);
        if (m_currentLevel == 0) {
            m_yellowSquare.transform.localScale = new Vector3(2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
        } else {
            m_yellowSquare.transform.localScale = new Vector3(3.2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
        }
        // Parenting to the line means the platform is destroyed together with the line in NewTest.
        m_yellowSquare.transform.SetParent(m_line.transform);

        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        // The player stands 0.3 in from the platform's right edge, with the feet resting on its
        // top edge (less a 0.05 overlap).
        p_player.transform.position = new Vector3(-8f + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f,
                                            m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f,
                                            0f);

        m_parent = new GameObject("Parent");
        // Six choices sit in two rows of three: column = pos % 3 and row = pos / 3, at y = 4 and y
        // = 3. For example, pos 4 at level 1 lands at x = -1.6 - 0.5 + 0.5 = -1.6 and y = 3.
        for (int m_pos = 0; m_pos < 6; m_pos++) {
            m_choiceBorder = Instantiate(m_choiceBorderPrefab);
            m_choiceBorder.name = "" + m_pos;
            if (m_currentLevel == 0) {
                m_choiceBorder.transform.localScale = new Vector3(3f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
            } else {
                m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1f, 1f);
            }
            if (m_currentLevel == 0) {
                m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + m_pos % 3).position.x + 1f + (m_pos % 3) * 0.5f,
                                                            4f - (m_pos / 3) * 1f, 0f);
            } else {
                m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + m_pos % 3).position.x - 0.5f + (m_pos % 3) * 0.5f,
                                                            4f - (m_pos / 3) * 1f, 0f);

            }
            m_choiceBorder.transform.SetParent(m_parent.transform);
            // The added collider and OnMouseAction make each choice a hit target, and its name is
            // parsed back to the index in MouseActions.
            m_choiceBorder.AddComponent<BoxCollider2D>();
            m_choiceBorder.AddComponent<OnMouseAction>();

            // Collider sizes and offsets are tuned per slot. The bottom row (3..5) repeats the top
            // row's values with the y offset flipped to +0.08.
            if (m_pos == 0) {
                m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.7f, 0.83f);
                m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.86f, -0.08f);
            } else if (m_pos == 1) {
                m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(4.06f, 0.83f);
                m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.69f, -0.08f);
            } else if (m_pos == 2) {
                m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.80f, 0.83f);
                m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.58f, -0.08f);
            } else if (m_pos == 3) {
                m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.7f, 0.83f);
                m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.86f, 0.08f);
            } else if (m_pos == 4) {
                m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(4.06f, 0.83f);
                m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.69f, 0.08f);
            } else if (m_pos == 5) {
                m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.8f, 0.83f);
                m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.58f, 0.08f);
            }

            m_choiceborderList.Add(m_choiceBorder);
        }

        m_squareParent = new GameObject("SquareParent");
        // One piece per choice, each one whole unit divided by the denominator wide. At level 2,
        // for example, that is 3.2 / 4, about 0.8. Subtracting 0.01 from the measured width makes
        // each piece slightly wider, so placed pieces overlap rather than leave gaps.
        for (int m_pos = 0; m_pos < m_choiceborderList.Count; m_pos++) {
            m_yellowSquare = Instantiate(m_yellowSquarePrefab);
            m_yellowSquare.name = "" + m_pos;

            // Each piece starts on top of its choice, so hovering choice i can highlight exactly
            // the pieces it would keep.
            m_yellowSquare.transform.position = m_choiceborderList[m_pos].transform.position;
            if (m_currentLevel == 0) {
                m_yellowSquare.transform.localScale = new Vector3(3f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1f, 1f);
            } else {
                m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f) / m_denoNum[m_currentTest], 1f, 1f);
            }
            m_yellowSquare.transform.SetParent(m_squareParent.transform);

            m_squareList.Add(m_yellowSquare);
        }

        m_ladder = Instantiate(m_ladderPrefab);
        m_ladder.name = "Ladder";
        // The ladder stands at Point0 plus numerator piece-widths, which is the target fraction's
        // point. At level 1 with numerator 3, that is -4.8 + 3 × 1.6, about 0. It stays half
        // transparent until the answer is correct.
        m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x * m_numerNum[m_currentTest], -0.35f, 0f);
        m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);//白色遮罩
    }

    //this section need a special mouse action
    protected override void MouseActions(GameObject sender, string eventString) {

        // Input is dropped entirely while pieces or the player are moving.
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
        // Choices are recognised by being children of m_parent, and their name gives the index i.
        if(sender != p_iOSConfirmButton && sender.transform.parent == m_parent.transform) {
            int i = int.Parse(sender.name);
            // Hover highlights the backgrounds of pieces 0..i to preview the answer. On a tablet
            // the same gesture also records the selection and shows the confirm button.
            if (eventString == "enter") {
                if (!(ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton)) {
                    if (m_clickObj != null) {
                        for (int j = 0; j < m_squareList.Count; j++) {
                            m_squareList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                    for (int j = 0; j <= i; j++) {
                        m_squareList[j].transform.Find("Bg").gameObject.SetActive(true);
                    }
                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
            }
            // Highlights clear on exit only off-tablet, so a tablet selection stays visible until
            // it is confirmed.
            if (eventString == "exit") {
                if (!ResourceManager.Instance.isTablet) {
                    for (int j = 0; j < m_squareList.Count; j++) {
                        m_squareList[j].transform.Find("Bg").gameObject.SetActive(false);
                    }
                }
            }
            // On a tablet a tap only selects, exactly as hover does. Elsewhere a click commits the
            // answer at once.
            if (eventString == "down") {
                if (ResourceManager.Instance.isTablet) {
                    if (m_clickObj != null) {
                        for (int j = 0; j < m_squareList.Count; j++) {
                            m_squareList[j].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }
                    for (int j = 0; j <= i; j++) {
                        m_squareList[j].transform.Find("Bg").gameObject.SetActive(true);
                    }
                    if (ResourceManager.Instance.isTablet) {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                } else {
                    // Committing removes the whole choice row, destroys the pieces after i and
                    // trims the list to i + 1 entries. For example, with i = 2 the loop removes
                    // three items and three pieces remain.
                    m_duringAnimation = true;
                    for (int j = 0; j < m_choiceborderList.Count; j++) {
                        Destroy(m_parent);
                    }
                    for (int j = i + 1; j < m_squareList.Count; j++) {
                        Destroy(m_squareList[j]);
                    }
                    for (int j = i + 1; j < m_choiceborderList.Count; j++) {
                        m_squareList.Remove(m_squareList[m_squareList.Count - 1]);
                    }

                    StartCoroutine(MyAnimation());
                }
            }
        } else {//confirm button
            if (eventString == "down") {
                if (sender == p_iOSConfirmButton) {
                    if (ResourceManager.Instance.isTablet) {
                        if (m_clickObj != null) {
                            m_duringAnimation = true;
                            for (int j = 0; j < m_choiceborderList.Count; j++) {
                                Destroy(m_parent);
                            }
                            // The same commit as a desktop click, using the stored tablet
                            // selection's index; afterwards the selection is cleared and the
                            // button hidden.
                            for (int j = int.Parse(m_clickObj.name) + 1; j < m_squareList.Count; j++) {
                                Destroy(m_squareList[j]);
                            }
                            for (int j = int.Parse(m_clickObj.name) + 1; j < m_choiceborderList.Count; j++) {
                                m_squareList.Remove(m_squareList[m_squareList.Count - 1]);
                            }

                            StartCoroutine(MyAnimation());
                            if (ResourceManager.Instance.isTablet) {
                                m_clickObj = null;
                                ChangeiOSConfirmButton(false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the same test, because m_currentTest is not advanced, so the same fraction is asked
    /// again.
    /// </summary>
    private void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }
    }

    /// <summary>
    /// Destroying the four roots also removes their children (the platform goes with the line). The
    /// lists are cleared before BuildSectionUI refills them, and input is re-enabled last.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_squareParent);
        Destroy(m_ladder);
        Destroy(m_line);
        Destroy(m_parent);
        m_squareList.Clear();
        m_choiceborderList.Clear();

        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Success advances the test and reports the fraction done; after the third correct answer that
    /// is 3 / 7, about 0.43. Failure leaves m_currentTest unchanged.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float mPercent = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(mPercent);
        } else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Gives the failure feedback one second before the base class is told the test ended.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    private IEnumerator MyAnimation() {

        // On a wrong count the ladder's sorting order is raised to 5 before the pieces move.
        if (m_squareList.Count != m_numerNum[m_currentTest]) {
            m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }

        // Piece i slides to slot i from Point0, one after another. The 0.85 s wait outlasts the
        // 0.8 s tween, so each move finishes before the next starts. The (i + 1) × 0.01 shift
        // pulls each piece left so its edges overlap its neighbour's.
        for (int i = 0; i < m_squareList.Count; i++) {
            iTween.MoveTo(m_squareList[i], iTween.Hash("x",
                m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f,
                "y",
                m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f,
                "time", 0.8f,
                "EaseType", "linear"));

            yield return new WaitForSeconds(0.85f);
        }

        // The answer is correct when the kept piece count equals the numerator, for example 3
        // pieces for 3/2.
        if (m_squareList.Count == m_numerNum[m_currentTest]) {
            m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
            p_playerAnimator.SetInteger("walkstatus", 1);
            // Waiting distance / 3.5 matches the tween's speed of 3.5, so the walk ends before the
            // climb starts; a distance of 7 takes 2 s.
            float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
            iTween.MoveBy(p_player, iTween.Hash("x", m_distance, 
                                                "speed", 3.5f, 
                                                "EaseType", "linear"));
            yield return new WaitForSeconds(m_distance / 3.5f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            // Vertical drop measured from a quarter-height above the player's centre down to the
            // ladder's bottom edge. The extra 0.08 s lets the move settle before the next animator
            // state.
            m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
            iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, 
                                                "speed", 3.5f, 
                                                "EaseType", "linear"));
            yield return new WaitForSeconds(m_distance/3.5f + 0.08f);
            p_playerAnimator.SetInteger("walkstatus", 4);
            yield return new WaitForSeconds(0.15f);
            // The flag must be set before Finish, which branches on it.
            m_currentTestIsCorrect = true;
            Finish();
        } else {
            m_currentTestIsCorrect = false;
            // The beacon goes 0.5 past the end of the placed pieces, at the point actually
            // reached. At level 1 with 2 pieces, that is -4.8 + 2 × 1.6 + 0.5, about -1.1.
            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0f, 0f);
            Finish();
        }
    }
}
