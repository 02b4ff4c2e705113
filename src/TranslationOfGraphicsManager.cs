/*
 * Runs a grid-translation exercise in which a coloured square must be moved onto a randomly placed
 * target with up, down, left and right arrow buttons. InitGameVariables draws the targets and
 * colours for all rounds, BuildSectionUI lays out one round under a fresh parent object, and
 * MouseActions routes clicks to MouseDown. At level 0 each arrow moves the square at once and OK
 * ends the round. At higher levels arrow presses are queued as copies, and OK replays the queue in
 * MoveRectTo before checking the result. m_duringAnimation blocks input until an iTween callback
 * or NewTest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TranslationOfGraphicsManager : SectionManager {

    /// <summary>
    /// Per-round container; NewTest destroys it with every button clone, arrow set and target
    /// inside.
    /// </summary>
    private GameObject m_parent;
    private GameObject m_Lrect;
    private GameObject m_rect;
    private GameObject m_button;
    private GameObject m_path;
    /// <summary>
    /// Queued arrow copies for levels above 0, in press order; MoveRectTo replays them by name and
    /// MoveButton stacks them by count.
    /// </summary>
    private List<GameObject> m_inputButton = new List<GameObject>();
    /// <summary>
    /// The movable square, which is the target's "enter" child placed at the start cell.
    /// </summary>
    private GameObject m_moveRect;

    /// <summary>
    /// On tablets, the button pressed down and waiting for its release.
    /// </summary>
    private GameObject m_iosClickObj;

    private int m_currentTest;
    private int m_maxTest = 7;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True while a move, replay or round change is running; MouseActions ignores all input while
    /// it is set.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;
    /// <summary>
    /// For each round, the name of the target child taken from the rect prefab; the values are
    /// distinct.
    /// </summary>
    private int[] m_Num;
    /// <summary>
    /// For each round, the target's diagonal offset from the start cell: 1 up-left, 2 up-right, 3
    /// down-left, 4 down-right.
    /// </summary>
    private int[] m_NumDir;
    private Color[] m_color;

    private static Dictionary<string, int> cjx;
    private static Dictionary<string, int> cjy;

    private GameObject m_BK;
    private GameObject m_BK_1;
    private GameObject m_rectPrefab;
    private GameObject m_LrectPrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_pathprefab;

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_rectPrefab and m_BK, and
	/// m_currentTest must be 0 before BuildSectionUI indexes the round arrays.
	/// </summary>
	void Start () {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
	}

    void Update () {
	}

    protected override void LoadAssetBundle()
    {
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_bk_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section2_bk_1");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
        m_LrectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Lrect");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
        m_pathprefab = p_assetBundle.LoadAsset<GameObject>("Section2_path");
    }

    /// <summary>
    /// Fills the three round arrays with m_maxTest entries each and sets the background sprites.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest];
        m_color = new Color[m_maxTest];
        m_NumDir = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so directions are 1 to 4;
            // the loop redraws until a direction differs from the previous round's.
            m_NumDir[i] = Random.Range(1,5);
            while (i > 0 && m_NumDir [i] == m_NumDir [i - 1])
            {
                m_NumDir[i] = Random.Range(1, 5);
            }

            // Targets come from 1 to 11, so 7 distinct values are always available. The colour is
            // drawn from a separate random child and is not tied to m_Num.
            m_Num [i] = Random.Range (1, 12);
            m_color[i] = m_rectPrefab.transform.Find(Random.Range(1, 12).ToString()).Find("enter").GetComponent<SpriteRenderer>().color;
            // On a duplicate, i is decremented and the outer loop's i++ redraws the same slot,
            // direction included. Earlier entries are already distinct, so at most one match can
            // occur.
            for (int j = 0;j < i;j++)
            {
                if (m_Num[i] == m_Num[j])
                {
                    i--;
                }
            }
        }

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        GameObject BB = Instantiate(m_BK_1);
        BB.transform.position = new Vector3(0,  5.6f);
        BB.name = "TT";
    }

    /// <summary>
    /// Builds one round from m_Num, m_NumDir and m_color at index m_currentTest, then places the
    /// player at the left end of the path.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");

        // m_Lrect and m_path are created once and are not parented to m_parent, so they survive
        // NewTest; only the path's visibility is reset each round.
        if (!m_Lrect)
        {
            m_Lrect = Instantiate(m_LrectPrefab);
            m_Lrect.transform.position = new Vector3(-6.4f, 0f);
            if (m_currentLevel > 0)
            {
                m_Lrect.transform.Find("R").gameObject.SetActive(true);
            }
            else
            {
                m_Lrect.transform.Find("R").gameObject.SetActive(false);
            }

            m_path = Instantiate(m_pathprefab);
            m_path.transform.position = new Vector3(0f, -5.8f);
        }
        m_path.SetActive(false);

        m_button = Instantiate(m_buttonPrefab);
        m_button.transform.position = new Vector3(-6.4f, 2f);
        m_button.transform.SetParent(m_parent.transform);
        // OK stays hidden until the first arrow press in MouseDown.
        m_button.transform.Find("OK").gameObject.SetActive(false);
        foreach (Transform child in m_button.transform)
        {
            child.gameObject.AddComponent<OnMouseAction>();
        }

        m_rect = Instantiate(m_rectPrefab.transform.Find(m_Num[m_currentTest].ToString()).gameObject);
        float Y = 0f;
        // The start cell sits at x 1.6, shifted 0.6 right when the level is above 0. The target is
        // one 3.5-unit step away on each axis. Example: level 0 with direction 2 gives X = 1.6 +
        // 3.5 = 5.1 and Y = 3.5.
        float X = 1.6f +(m_currentLevel > 0?0.6f:0f);
        if (m_NumDir[m_currentTest] == 1 || m_NumDir[m_currentTest] == 3)
        {
            X -= 3.5f;
        }
        else
        {
            X += 3.5f;
        }

        if (m_NumDir[m_currentTest] == 1 || m_NumDir[m_currentTest] == 2)
        {
            Y += 3.5f;
        }
        else
        {
            Y -= 3.5f;
        }

        // The target is positioned before its "enter" child is given a world position. Reversing
        // the order would carry the square along with its parent.
        m_rect.transform.position = new Vector3(X, Y);
        m_rect.transform.SetParent(m_parent.transform);

        m_rect.transform.Find("enter").GetComponent<SpriteRenderer>().color = m_color[m_currentTest];
        if (m_currentLevel == 0)
        {
            // At level 0 only the square is drawn; the target's own sprite is hidden.
            m_rect.GetComponent<SpriteRenderer>().enabled = false;
        }

        m_moveRect = m_rect.transform.Find("enter").gameObject;
        m_moveRect.transform.position = new Vector3(1.6f + (m_currentLevel > 0 ? 0.6f : 0f), 0f);
        m_moveRect.gameObject.SetActive(true);

        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        // Despite its name, xPos is a y value: the path's y plus half the player's rendered
        // height, so the player stands on the path.
        float xPos = m_path.transform.position.y + (p_player.GetComponent<Renderer>().bounds.size.y / 2);
        p_player.transform.position = new Vector3(-9f, xPos, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 10;
    }

    /// <summary>
    /// Input is dropped during animations or when the base handler reports p_blocked. Redo is
    /// handled before the status bar filter, and other status bar children go no further.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked) { return; }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Ios touch control
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                // Clears the previous highlight so only one button shows its "enter" child.
                if (m_iosClickObj)
                {
                    MouseExit(m_iosClickObj);
                }
                m_iosClickObj = sender;
                MouseEnter(sender);
            }

            if (eventString == "exit" && m_iosClickObj && m_iosClickObj == sender)
            {
                MouseExit(m_iosClickObj);
                m_iosClickObj = null;
            }

            if (eventString == "up" && m_iosClickObj)
            {
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        }
        else
        {
            if (eventString == "enter")
                MouseEnter(sender);

            if (eventString == "exit")
                MouseExit(sender);

            if (eventString == "down")
                MouseDown(sender);
        }
    }

    /// <summary>
    /// Every button that reaches here is expected to have an "enter" child, used as its highlight.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets m_duringAnimation before anything else. ContinueClick clears it when an arrow tween
    /// ends, NewTest clears it when a round is rebuilt, and the OK path at higher levels keeps it
    /// set for the whole replay.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;
        if (sender.name == "OK")
        {
            // At level 0 no position check is made; the round scores whatever
            // m_currentTestIsCorrect holds.
            if (m_currentLevel == 0)
            {
                Finish();
                m_path.SetActive(true);
            }
            else
            {
                StartCoroutine(MoveRectTo());
            }
        }
        else
        {
            m_button.transform.Find("OK").gameObject.SetActive(true);
            if (m_currentLevel == 0)
            {
                MoveRect(sender);
            }
            else
            {
                // At higher levels each arrow can be queued only once. The original is disabled
                // and dimmed to alpha 0.4, and a copy with its highlight child removed is drawn
                // above it (sorting order 25, or 26 for "G") and flies to the queue.
                sender.GetComponent<BoxCollider2D>().enabled = false;
                m_inputButton.Add(Instantiate(sender));
                m_inputButton[m_inputButton.Count - 1].transform.position = sender.transform.position;
                m_inputButton[m_inputButton.Count - 1].transform.SetParent(m_parent.transform);
                // The copy's name is reset to the arrow's name because Instantiate appends a
                // suffix, and MoveRectTo switches on the name.
                m_inputButton[m_inputButton.Count - 1].name = sender.name;
                m_inputButton[m_inputButton.Count - 1].GetComponent<SpriteRenderer>().sortingOrder = 25;
                m_inputButton[m_inputButton.Count - 1].transform.Find("G").GetComponent<SpriteRenderer>().sortingOrder = 26;


                Destroy(m_inputButton[m_inputButton.Count - 1].transform.Find("enter").gameObject);
                sender.transform.Find("enter").gameObject.SetActive(true);
                sender.transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                sender.GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);

                MoveButton();
            }
        }
    }

    /// <summary>
    /// Destroying m_parent removes the arrows, clones and target. The list is cleared so
    /// MoveButton's count starts again from zero.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_inputButton.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// On tablets the confirm button state is reset through ChangeiOSConfirmButton(false) before
    /// the round is rebuilt.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress fraction after the increment. Example: finishing the third round gives 3 /
            // 7 ≈ 0.43.
            float statusBarRatio = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(statusBarRatio);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Moves the square one 3.5-unit cell in the pressed direction over one second. iTween then
    /// calls ContinueClick by name on this object, so that method must keep its name.
    /// </summary>
    private void MoveRect(GameObject sender)
    {
        float X = m_moveRect.transform.position.x;
        float Y = m_moveRect.transform.position.y;
        switch (sender.name)
        {
            case "U":
                {
                    Y += 3.5f;
                    break;
                }
            case "D":
                {
                    Y -= 3.5f;
                    break;
                }
            case "L":
                {
                    X -= 3.5f;
                    break;
                }
            case "R":
                {
                    X += 3.5f;
                    break;
                }
        }
        iTween.MoveTo(m_moveRect, iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
    }

    private void MoveButton()
    {
        float X = m_Lrect.transform.Find("R").position.x;
		// Clones stack downward from y 4.5 in 1.1-unit steps below the "R" child of m_Lrect.
		// Example: the second clone has Count 2 and goes to 4.5 - 1.1 = 3.4.
		float Y = 4.5f - (m_inputButton.Count - 1) * 1.1f;
        iTween.ScaleTo(m_inputButton[m_inputButton.Count - 1], iTween.Hash("x", 0.8f, "y", 0.8f, "easeType", "linear", "time", 1 ));
        iTween.MoveTo(m_inputButton[m_inputButton.Count - 1], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Replays the queued moves, then compares the square with the target. It ends in Finish either
    /// way.
    /// </summary>
    private IEnumerator MoveRectTo()
    {
        for (int i = 0; i < m_inputButton.Count; i++)
        {
            // Each step reads the square's current position. The 1.1 s wait outlasts the 1 s
            // tween, so this is the end point of the previous step.
            float X = m_moveRect.transform.position.x;
            float Y = m_moveRect.transform.position.y;
            switch (m_inputButton[i].name)
            {
                case "U":
                    {
                        Y += 3.5f;
                        break;
                    }
                case "D":
                    {
                        Y -= 3.5f;
                        break;
                    }
                case "L":
                    {
                        X -= 3.5f;
                        break;
                    }
                case "R":
                    {
                        X += 3.5f;
                        break;
                    }
            }
            iTween.MoveTo(m_moveRect, iTween.Hash("x" , X, "y" ,Y , "easeType" , "linear", "time" , 1));
            yield return new WaitForSeconds(1.1f);
        }

        // A 0.1-unit tolerance absorbs float drift from the tweens.
        if (Vector3.Distance(m_rect.transform.position, m_moveRect.transform.position) < 0.1f)
        {
            m_currentTestIsCorrect = true;
            m_path.SetActive(true);
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;

            Color col = m_moveRect.GetComponent<SpriteRenderer>().color;
            // On a miss the square flashes red three times over 1.2 s, then drops onto the path.
            // The beacon is placed at its left edge plus 0.5.
            for (int i = 0; i < 3; i++)
            {
                m_moveRect.GetComponent<SpriteRenderer>().color = Color.red;
                yield return new WaitForSeconds(0.2f);
                m_moveRect.GetComponent<SpriteRenderer>().color = col;
                yield return new WaitForSeconds(0.2f);
            }

            float Y = m_path.transform.position.y + (m_moveRect.GetComponent<Renderer>().bounds.size.y / 2);
            iTween.MoveTo(m_moveRect, iTween.Hash("y", Y, "easeType", "linear", "time", 1));
            float X = m_moveRect.transform.position.x - (m_moveRect.GetComponent<Renderer>().bounds.size.x / 2) + 0.5f;
            p_beaconMiddle.transform.position = new Vector3(X, 0f);
            m_path.SetActive(true);
            Finish();
        }
    }

    /// <summary>
    /// Called when an arrow tween finishes; it decides which arrows stay usable and then releases
    /// input.
    /// </summary>
    private void ContinueClick()
    {
        {
            // At level 0 all four arrows are re-enabled first, then any that would leave the 3×3
            // grid are dimmed and disabled.
            if (m_currentLevel == 0)
            {
                m_button.transform.Find("U").GetComponent<BoxCollider2D>().enabled = true;
                m_button.transform.Find("U").GetComponent<SpriteRenderer>().color = Color.white;
                m_button.transform.Find("U").transform.Find("enter").gameObject.SetActive(false);

                m_button.transform.Find("D").GetComponent<BoxCollider2D>().enabled = true;
                m_button.transform.Find("D").GetComponent<SpriteRenderer>().color = Color.white;
                m_button.transform.Find("D").transform.Find("enter").gameObject.SetActive(false);

                m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = true;
                m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
                m_button.transform.Find("R").transform.Find("enter").gameObject.SetActive(false);

                m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = true;
                m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
                m_button.transform.Find("L").transform.Find("enter").gameObject.SetActive(false);

                // The limits lie between grid rows and columns. Example: at level 0 a left move
                // takes x from 1.6 to -1.9, which is below 0, so L is disabled; a right move takes
                // x to 5.1, above 3, so R is disabled.
                if (m_moveRect.transform.position.y > 1.7f)
                {
                    m_button.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("U").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("U").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("U").GetComponent<BoxCollider2D>().enabled = false;
                }

                if (m_moveRect.transform.position.y < -1.7f)
                {
                    m_button.transform.Find("D").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("D").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("D").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("D").GetComponent<BoxCollider2D>().enabled = false;
                }

                if (m_moveRect.transform.position.x < 0f)
                {
                    m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("L").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("L").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = false;

                }

                if (m_moveRect.transform.position.x > 3f)
                {
                    m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("R").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("R").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            else
            {
                // At higher levels the queue holds at most two moves; after the second press every
                // arrow is dimmed and disabled, leaving only OK.
                if (m_inputButton.Count > 1)
                {
                    m_button.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("U").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("U").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("U").GetComponent<BoxCollider2D>().enabled = false;

                    m_button.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("R").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("R").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("R").GetComponent<BoxCollider2D>().enabled = false;

                    m_button.transform.Find("L").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("L").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("L").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("L").GetComponent<BoxCollider2D>().enabled = false;

                    m_button.transform.Find("D").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("D").transform.Find("enter").GetComponent<SpriteRenderer>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.4f);
                    m_button.transform.Find("D").transform.Find("enter").gameObject.SetActive(true);
                    m_button.transform.Find("D").GetComponent<BoxCollider2D>().enabled = false;
                }
            }

            m_duringAnimation = false;
        }
    }
}
