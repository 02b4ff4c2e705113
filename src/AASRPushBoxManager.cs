/*
 * Runs a five-question fish arithmetic section in Unity. InitGameVariables draws an addition,
 * subtraction or mixed add-and-remove problem for each question based on the level. BuildSectionUI
 * lays out the current problem's fish, nets and answer slots under one root object, and hovering
 * and clicking numbered objects picks a count. The pick starts the StartAnimation coroutine, which
 * moves fish one by one with iTween, has nets lift caught fish away, then lights the border on a
 * right answer or flashes the extra fish or empty slots on a wrong one before calling Finish.
 * Objects are named "1" to "N" so every stage can find them with Transform.Find and read counts
 * with int.Parse. m_duringAnimation blocks input from the answering click until BuildSectionUI
 * rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AASRPushBoxManager : SectionManager
{
    /// <summary>
    /// Root of every object built for one question. NewTest destroys it to clear the whole question
    /// in one call, and the animation and hover code find the groups "LeftFish", "RightFish",
    /// "AddFish" and "SubFish" under it by name.
    /// </summary>
    GameObject parentGo;
    /// <summary>
    /// In subtraction this is a copy of the prefab's Border with UpPoint/DownPoint children.
    /// Otherwise it is an empty holder for "Up" and "Down" copies of Border1. The success animation
    /// walks its numbered point children.
    /// </summary>
    GameObject borderGo;
    /// <summary>
    /// Holder of the numbered answer slots in addition and subtraction questions. Slots past the
    /// expected count start inactive, but their positions are still used as landing spots.
    /// </summary>
    GameObject buttonGo;
    /// <summary>
    /// Current z swing angle, in degrees, that Update applies to the moving fish. It starts at 0 in
    /// BuildSectionUI and changes in steps of 1.5, so it stays between -7.5 and 7.5.
    /// </summary>
    float move_z;
    /// <summary>
    /// Direction of the swing, either "up" or "down".
    /// </summary>
    string moveType;
    /// <summary>
    /// True only while StartAnimation is moving a single fish. It gates the swing in Update.
    /// </summary>
    bool isMove;
    /// <summary>
    /// Number of MouseDown calls since the last BuildSectionUI. In mixed questions the first click
    /// picks one group and the second click starts the animation.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Count picked from the AddFish group: the clicked fish's name read as a number.
    /// </summary>
    int addNum;
    /// <summary>
    /// Count of nets picked from the SubFish group in mixed questions.
    /// </summary>
    int subNum;
    /// <summary>
    /// Fish currently in motion. Update rotates it upright, and rightMoveGo mirrored; either may be
    /// null.
    /// </summary>
    GameObject leftMoveGo;
    GameObject rightMoveGo;
    /// <summary>
    /// First operand of each question: the red fish shown on the left (or in LeftFish for mixed
    /// questions).
    /// </summary>
    int[] leftNumArr;
    /// <summary>
    /// Second operand of each question: the expected number of nets, added fish or final fish.
    /// </summary>
    int[] rightNumArr;
    /// <summary>
    /// Holds "addition", "subtraction" or "AandS" for each question. Every branch compares against
    /// the first two strings, and anything else falls into the mixed branches.
    /// </summary>
    string[] typeArr;
    /// <summary>
    /// Number of questions. It sizes the three arrays and is the denominator of the progress value.
    /// </summary>
    int m_maxTest = 5;
    /// <summary>
    /// Index into the arrays. It is advanced only by a correct answer in Finish, so a wrong answer
    /// rebuilds the same question.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock. MouseActions returns at once while it is set. WaitStart sets it for 0.2 s, and
    /// StartAnimation sets it and never clears it; only BuildSectionUI resets it.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    bool m_isDown;

    //Section Components...
    GameObject Section_Prefab;
    GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet target last entered or pressed. Pressing the confirm button sends MouseDown to it.
    /// </summary>
    GameObject m_confirmedResult;

    // Use this for initialization
    void Start ()
    {
        // Assets and question data must exist before BuildSectionUI runs, because it instantiates
        // from Section_Prefab and indexes typeArr with m_currentTest.
        BuildCommonUI ();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables ();
        m_currentTest = 0;
        BuildSectionUI();
    }
	
    /// <summary>
    /// Swings the moving fish each frame while a fish is animating and the section is not blocked.
    /// </summary>
    void Update()
    {
        if (isMove && !p_blocked)
        {

            if (moveType == "up")
            {
                // The angle changes per frame, not per second. From 0 it reaches 7.5 in 5 frames,
                // then takes 10 frames to reach -7.5, so a full back-and-forth cycle is 20 frames.
                move_z += 1.5f;
            }
            else
            {
                move_z -= 1.5f;
            }
            // The turn is checked after the step. Because 7.5 is a whole multiple of 1.5 from 0,
            // the angle lands exactly on ±7.5 before reversing.
            if (move_z >= 7.5f)
            {
                moveType = "down";
            }
            if (move_z <= -7.5f)
            {
                moveType = "up";
            }
            if (leftMoveGo)
            {
                leftMoveGo.transform.eulerAngles = new Vector3(0, 0, move_z);
            }
            if (rightMoveGo)
            {
                // The y of 180 keeps right-side fish mirrored while they share the same z swing.
                rightMoveGo.transform.eulerAngles = new Vector3(0, 180, move_z);
            }
        }
    }

    /// <summary>
    /// The loaded prefab holds the template children Border, Border1, Fish, RedFish and Fishnet.
    /// BuildSectionUI copies them by name, and the hover and animation code borrow their sprites.
    /// </summary>
    protected override void LoadAssetBundle()
    {
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Prefab");
    }

    /// <summary>
    /// Draws all five questions up front. Unity's integer Random.Range excludes its upper bound, so
    /// Range(3, 8) gives 3 to 7.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        leftNumArr = new int[m_maxTest];
        rightNumArr = new int[m_maxTest];
        typeArr = new string[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            //Level-0
            if (m_currentLevel == 0)
            {
                // Both addends are 3 to 7, so the sum of 6 to 14 fits the 20 answer slots, and the
                // second addend fits the 10 clickable fish.
                rightNumArr[i] = Random.Range(3, 8);
                leftNumArr[i] = Random.Range(3, 8);
                typeArr[i] = "addition";
            }
            //Level-1
            else if (m_currentLevel == 1)
            {
                // From 1 to 5, matching the five nets the player can choose.
                rightNumArr[i] = Random.Range(1, 6);
                // For right below 5, left is drawn from 5 to right+9 (e.g. right 3 gives 5 to 12).
                // For right 5, left starts at 6. In both cases left - right is 1 to 9, so the 15
                // answer slots suffice.
                if (rightNumArr[i] == 5)
                {
                    leftNumArr[i] = Random.Range(rightNumArr[i] + 1, rightNumArr[i] + 10);
                }
                else
                {
                    leftNumArr[i] = Random.Range(5, rightNumArr[i] + 10);
                }
                typeArr[i] = "subtraction";
            }
            //Level-2
            else if (m_currentLevel == 2)
            {
                // Coin flip between the two level-0 and level-1 problem types.
                int _random = Random.Range(0, 2);
                if (_random == 0)
                {
                    rightNumArr[i] = Random.Range(3, 8);
                    leftNumArr[i] = Random.Range(3, 8);
                    typeArr[i] = "addition";
                }
                else
                {
                    rightNumArr[i] = Random.Range(1, 6);
                    if (rightNumArr[i] == 5)
                    {
                        leftNumArr[i] = Random.Range(rightNumArr[i] + 1, rightNumArr[i] + 10);
                    }
                    else
                    {
                        leftNumArr[i] = Random.Range(5, rightNumArr[i] + 10);
                    }
                    typeArr[i] = "subtraction";
                }
            }
            else
            {
                // Used for any level other than 0, 1 or 2. Case 0 draws left 4 to 7 and right from
                // left+1 to 13, so the total must grow. Case 1 draws left 6 to 9 and right from
                // left-4 to left-1 (e.g. left 7 gives 3 to 6), so it must shrink.
                int _ranadd = Random.Range(0, 2);
                if (_ranadd == 0)
                {
                    leftNumArr[i] = Random.Range(4, 8);
                    rightNumArr[i] = Random.Range(leftNumArr[i] + 1, 14);
                }
                else
                {
                    leftNumArr[i] = Random.Range(6, 10);
                    rightNumArr[i] = Random.Range(leftNumArr[i] - 4, leftNumArr[i]);
                }
                typeArr[i] = "AandS";
            }
        }
    }

    private void InitAllfont() {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
    }

    // init iOSConfirmButton
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    /// <summary>
    /// Builds the scene for typeArr[m_currentTest] and resets the per-question state. Created
    /// objects are named by their 1-based index, so later code can find them by number and read
    /// counts from their names.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.04f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite> ("Section2_Bg");
        m_duringAnimation = false;
        move_z = 0f;
        clickNum = 0;
        moveType = "up";
        isMove = false;
        // Creates a new root each time; NewTest destroys the previous one before calling here.
        parentGo = new GameObject("Parent");
        //Subtraction
        if (typeArr[m_currentTest] == "subtraction")
        {
            borderGo = Instantiate(Section_Prefab.transform.Find("Border").gameObject);
            borderGo.name = "Border";
            borderGo.transform.parent = parentGo.transform;
            borderGo.transform.position = new Vector3(-3f, 0f, 0f);
            GameObject leftFish = new GameObject("LeftFish");
            leftFish.transform.parent = parentGo.transform;
            for (int i = 0; i < leftNumArr[m_currentTest]; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                _go.name = (i + 1).ToString();
                _go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").
                    GetComponent<SpriteRenderer>().sprite;
                // Columns of three grow leftwards: i/3 is the column and i%3 the row. For example,
                // i=4 lands at (-2.4, 0).
                _go.transform.position = new Vector3(-1.5f - i / 3 * 0.9f, 0.9f - i % 3 * 0.9f, 0f);
                _go.transform.parent = leftFish.transform;
            }
            GameObject rightFish = new GameObject("RightFish");
            rightFish.transform.parent = parentGo.transform;
            // The five nets are the clickable choices. BoxCollider2D and OnMouseAction are added
            // to every pickable object in this class.
            for (int i = 0; i < 5; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
                _go.name = (i + 1).ToString();
                _go.AddComponent<BoxCollider2D>();
                _go.AddComponent<OnMouseAction>();
                _go.transform.eulerAngles = new Vector3(0, 180f, 0f);
                // Two columns, with i%2 as the column and i/2 as the row. For example, i=3 lands
                // at (2.0, -2.0).
                _go.transform.position = new Vector3(0.5f + i % 2 * 1.5f, -1.1f - i / 2 * 0.9f, 0f);
                _go.transform.parent = rightFish.transform;
            }
            buttonGo = new GameObject("FishButton");
            buttonGo.transform.parent = parentGo.transform;
            
            float _x = 5f;
            float _width = 2f;
            int _num = 2;
            // Column spacing is width over columns, here 1, centred on _x, so x is 4.5 or 5.5.
            // _num is an int, so i/_num is the integer row. For example, i=5 lands at (5.5, -0.3).
            float _result = _width / _num;
            for (int i = 0; i < 15; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.position = new Vector3(_x - _result * (_num - 1) / 2 + (i % _num) * _result, 1.5f - i / _num * 0.9f);
                _go.transform.parent = buttonGo.transform;
                _go.name = (i + 1).ToString();
                // Only the expected difference is visible: left 9 and right 4 show slots 1 to 5.
                // Hidden slots remain as landing spots when too few nets are picked.
                if (i >= leftNumArr[m_currentTest] - rightNumArr[m_currentTest])
                {
                    _go.SetActive(false);
                }
            }
        }
        else if (typeArr[m_currentTest] == "addition")
        {
            // Addition and mixed questions share the same frame: two Border1 copies, with the
            // lower one flipped 180 degrees about x to mirror the upper one.
            borderGo = new GameObject("Border");
            borderGo.transform.parent = parentGo.transform;
            GameObject _borderGo1 = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
            _borderGo1.name = "Up";
            _borderGo1.transform.position = new Vector3(0, 1f, 0);
            _borderGo1.transform.parent = borderGo.transform;
            GameObject _borderGo2 = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
            _borderGo2.name = "Down";
            _borderGo2.transform.position = new Vector3(0, -1f, 0);
            _borderGo2.transform.eulerAngles = new Vector3(180, 0, 0);
            _borderGo2.transform.parent = borderGo.transform;


            GameObject leftFish = new GameObject("LeftFish");
            leftFish.transform.parent = parentGo.transform;
            for (int i = 0; i < leftNumArr[m_currentTest]; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                _go.name = (i + 1).ToString();
                _go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").
                    GetComponent<SpriteRenderer>().sprite;
                // Rows of three here: i%3 steps x leftwards from -4.2 and i/3 steps y down. For
                // example, i=4 lands at (-5.1, -0.9).
                _go.transform.position = new Vector3(-4.2f - i % 3 * 0.9f, 0f - i / 3 * 0.9f, 0f);
                _go.transform.parent = leftFish.transform;
            }
            GameObject rightFish = new GameObject("RightFish");
            rightFish.transform.parent = parentGo.transform;
            // Ten mirrored clickable fish. The player picks how many of them to add.
            for (int i = 0; i < 10; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                _go.name = (i + 1).ToString();
                _go.AddComponent<BoxCollider2D>();
                _go.AddComponent<OnMouseAction>();
                _go.transform.eulerAngles = new Vector3(0, 180f, 0f);
                _go.transform.position = new Vector3(4.2f + i % 3 * 0.9f, 0f - i / 3 * 0.9f, 0f);
                _go.transform.parent = rightFish.transform;
            }
            buttonGo = new GameObject("FishButton");
            buttonGo.transform.parent = parentGo.transform;
            float _y = 0f;
            float _width = 4.7f;
            float _num = 5f;
            // Spacing is 0.94 across five columns centred on 0, so x runs from -1.88 to 1.88. _num
            // is a float here, so i % _num is a float remainder with the same value, while i / 5
            // stays integer. For example, i=7 gives (0, 0.35).
            float _result = _width / _num;
            for (int i = 0; i < 20; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").
                    GetComponent<SpriteRenderer>().sprite;
                _go.transform.position = new Vector3(_y - _result * (_num - 1) / 2f + (i % _num) * _result, 1.05f - i / 5 * 0.7f);
                _go.transform.parent = buttonGo.transform;
                _go.name = (i + 1).ToString();
                // Visible slots equal the expected sum, e.g. 5 + 6 shows slots 1 to 11.
                if (i > rightNumArr[m_currentTest] + leftNumArr[m_currentTest] - 1)
                {
                    _go.SetActive(false);
                }
            }
        }
        else
        {
            borderGo = new GameObject("Border");
            borderGo.transform.parent = parentGo.transform;
            GameObject _borderGo1 = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
            _borderGo1.name = "Up";
            _borderGo1.transform.position = new Vector3(0, 1f, 0);
            _borderGo1.transform.parent = borderGo.transform;
            GameObject _borderGo2 = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
            _borderGo2.name = "Down";
            _borderGo2.transform.position = new Vector3(0, -1f, 0);
            _borderGo2.transform.eulerAngles = new Vector3(180, 0, 0);
            _borderGo2.transform.parent = borderGo.transform;

            GameObject addFish = new GameObject("AddFish");
            addFish.transform.parent = parentGo.transform;
            // Ten clickable fish at the far left. The count picked here is added to the left
            // group. For example, i=5 sits at (-4.2, -0.9).
            for (int i = 0; i < 10; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                _go.name = (i + 1).ToString();
                _go.transform.position = new Vector3(-6f + i % 3 * 0.9f, 0f - i / 3 * 0.9f, 0f);
                _go.transform.parent = addFish.transform;
                _go.AddComponent<BoxCollider2D>();
                _go.AddComponent<OnMouseAction>();
            }
            GameObject leftFish = new GameObject("LeftFish");
            leftFish.transform.parent = parentGo.transform;
            float _x = 0f; 
            float _y = 4.7f;
            int _num = 5;
            float _result = _y / _num;
            for (int i = 0; i < 20; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").
                    GetComponent<SpriteRenderer>().sprite;
                _go.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                // Twenty LeftFish slots fill in four-row columns running leftwards from x 1.88:
                // i/4 is the column and i%4 the row. For example, i=5 gives (0.94, 0.35). Only the
                // first left_num are shown; the hidden ones are the places added fish will take.
                _go.transform.position = new Vector3(_x + _result * (_num - 1) / 2 - i / 4 * _result, 1.05f - i % 4 * 0.7f);
                _go.transform.parent = leftFish.transform;
                _go.name = (i + 1).ToString();
                if (i > leftNumArr[m_currentTest] - 1)
                {
                    _go.SetActive(false);
                }
            }
            GameObject subFish = new GameObject("SubFish");
            subFish.transform.parent = parentGo.transform;
            for (int i = 0; i < 5; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
                _go.name = (i + 1).ToString();
                _go.AddComponent<BoxCollider2D>();
                _go.AddComponent<OnMouseAction>();
                _go.transform.eulerAngles = new Vector3(0, 180f, 0f);
                // Five clickable nets in two columns, at x 3.7 and 5.0.
                _go.transform.position = new Vector3(3.7f + i % 2 * 1.3f, -1.1f - i / 2 * 0.9f, 0f);
                _go.transform.parent = subFish.transform;
            }
            GameObject rightFish = new GameObject("RightFish");
            rightFish.transform.parent = parentGo.transform;

            // The locals are reused for the target grid: two columns at x 6.0 and 7.0, spaced 1
            // apart, with rows going down 0.9 from y 4.0.
            _x = 6.5f;
            _y = 2f;
            _num = 2;
            _result = _y / _num;

            for (int i = 0; i < 20; i++)
            {
                GameObject _go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
                _go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").
                     GetComponent<SpriteRenderer>().sprite;
                _go.transform.position = new Vector3(_x - _result * (_num - 1) / 2 + (i % _num) * _result, 4.0f - i / _num * 0.9f);
                _go.transform.parent = rightFish.transform;
                _go.name = (i + 1).ToString();
                // Only the target count of slots is shown.
                if (i >= rightNumArr[m_currentTest])
                {
                    _go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Tablet input works in two steps: touching an object previews it, and the separate confirm
    /// button commits it.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // This branch handles every sender except the confirm button itself.
        if (sender != p_iOSConfirmButton)
        {
            // if mouse move into button's bounds
            if (eventString == "enter")
            {
                // if there is previous targeted button
                if (m_confirmedResult)
                {
                    // reset it as if the mouse had left it
                    MouseExit(m_confirmedResult);
                }

                MouseEnter(sender);
                m_confirmedResult = sender;

                // Enable the ConfirmButton
                ChangeiOSConfirmButton(true);
            }
            // a press only remembers the target
            if (eventString == "down")
            {
                // A press only stores the target without changing highlights. Committing waits for
                // the confirm button.
                m_confirmedResult = sender;
            }
        }

        // if use clicked iOSConfirmButton then we treat it like user clicked targeted button
        if (sender == p_iOSConfirmButton && eventString == "down")
        {
            // Runs the normal click logic on the stored target. The target is then cleared, so
            // another confirm press needs a new selection.
            MouseDown(m_confirmedResult);
            // Disable the iOSConfirmButton and reset m_confirmedResult
            ChangeiOSConfirmButton(false);
            m_confirmedResult = null;
        }
    }

    /// <summary>
    /// Routes mouse events. Nothing, not even the base handler, runs while an animation holds the
    /// lock, and p_blocked is checked only after the base handler.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked) return;

        // redo button
        if(sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// excluding children objects of status bar
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else if (eventString == "enter")
        {
            MouseEnter(sender);
        }
        else if (eventString == "down")
        {
            MouseDown(sender);
        }
        else if (eventString == "up")
        {
            // A button release is ignored, so letting go does not undo the hover preview.
            return;
        }
        else
        {
            // Any other event string is treated as leaving the object.
            MouseExit(sender);
        }
    }

    /// <summary>
    /// Commits a pick. In addition and subtraction questions one click is the answer; in mixed
    /// questions it takes one click in each group.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        clickNum = clickNum + 1;
        if (typeArr[m_currentTest] == "addition" || typeArr[m_currentTest] == "subtraction")
        {
            // StartAnimation sets m_duringAnimation before its first yield, so MouseActions drops
            // every later click.
            StartCoroutine(StartAnimation(sender));
        }
        else
        {
            // Mixed questions accept the two groups in either order, recording whichever count was
            // clicked.
            if (sender.transform.parent.name == "AddFish")
            {
                addNum = int.Parse(sender.name);
                if (clickNum == 1)
                {
                    // Only an AddFish first click gets the short 0.2 s input lock from WaitStart.
                    StartCoroutine(WaitStart(sender)); 
                }
            }
            else
            {
                subNum = int.Parse(sender.name);
                // Clears the nets' enlarged hover scale so the kept nets show at normal size.
                MouseExit(sender);
            }
            // Locks the picked group: every collider is turned off so it cannot be chosen again,
            // and members numbered above the pick are hidden. For example, clicking net "3" leaves
            // nets 1 to 3.
            foreach (Transform child in sender.transform.parent)
            {
                child.GetComponent<BoxCollider2D>().enabled = false;
                // hide the ones beyond the chosen count
                if (int.Parse(child.name) > int.Parse(sender.name))
                {
                    child.gameObject.SetActive(false);
                }
            }
            // The second click must come from the other group, because the first group's colliders
            // are off.
            if (clickNum == 2)
            {
                StartCoroutine(StartAnimation(sender));
            }
        }
    }

    /// <summary>
    /// Undoes the hover preview of the sender's group.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        m_isDown = false;
        if (typeArr[m_currentTest] == "addition")
        {
            // Addition: fish 1 to n get the plain Fish sprite back.
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite =
                    Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
            }
        }
        else if (typeArr[m_currentTest] == "subtraction")
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                sender.transform.parent.Find(i.ToString()).localScale = Vector3.one;
            }
        }
        else
        {
            // Mixed: the whole group is reset, with nets by scale and fish by sprite.
            foreach (Transform child in sender.transform.parent)
            {
                if (sender.transform.parent.name == "SubFish")
                {
                    child.localScale = Vector3.one;
                }
                else
                {
                    child.GetComponent<SpriteRenderer>().sprite =
                        Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
                }
            }
        }
    }

    /// <summary>
    /// Previews a count by marking objects 1 to n of the hovered object's group, where n is its
    /// name.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        if (typeArr[m_currentTest] == "addition")
        {
            // The reset comes first so that moving from "7" down to "3" clears the marks on 4 to
            // 7.
            foreach (Transform child in sender.transform.parent)
            {
                child.GetComponent<SpriteRenderer>().sprite =
                    Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
            }
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite =
                    Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
            }
        }
        else if (typeArr[m_currentTest] == "subtraction")
        {
            foreach (Transform child in sender.transform.parent)
            {
                child.localScale = Vector3.one;
            }
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                sender.transform.parent.Find(i.ToString()).localScale = new Vector3(1.2f, 1.2f, 0);
            }
        }
        else
        {
            // Before any click, both groups are cleared of stray previews. After the first click,
            // only the hovered group is reset, which keeps the marks on the group already picked.
            if(clickNum == 0)
            {
                foreach (Transform child in parentGo.transform.Find("AddFish"))
                {
                    child.GetComponent<SpriteRenderer>().sprite =
                    Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
                }
                foreach (Transform child in parentGo.transform.Find("SubFish"))
                {
                    child.localScale = Vector3.one;
                }
            }
            else
            {
                foreach (Transform child in sender.transform.parent)
                {
                    if (sender.transform.parent.name == "SubFish")
                    {
                        child.localScale = Vector3.one;
                    }
                    else
                    {
                        child.GetComponent<SpriteRenderer>().sprite =
                            Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
                    }
                }
            }
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                if (sender.transform.parent.name == "SubFish")
                {
                    sender.transform.parent.Find(i.ToString()).localScale = new Vector3(1.1f, 1.1f, 0);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite =
                    Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
                }
            }
        }
    }

    /// <summary>
    /// Holds the input lock for 0.2 s. The sender argument is not used.
    /// </summary>
    private IEnumerator WaitStart(GameObject sender)
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.2f);
        m_duringAnimation = false;
    }

    /// <summary>
    /// Plays and judges one answer. Each step waits for its iTween move before the next starts, and
    /// the method ends in Finish.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender)
    {
        if (typeArr[m_currentTest] == "subtraction")
        {
            // Net scale returns to normal before the nets start moving.
            MouseExit(sender);
        }
        m_duringAnimation = true;
        // The chosen count comes from the clicked object's name.
        int s_num = int.Parse(sender.name);
        int left_num = leftNumArr[m_currentTest];
        int right_num = rightNumArr[m_currentTest];
        GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
        GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
        if (typeArr[m_currentTest] == "subtraction")
        {
            // Nets above the chosen count disappear.
            for (int i = s_num + 1; i <= 5; i++)
            {
                rightFish.transform.Find(i.ToString()).gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
            List<GameObject> fishList = new List<GameObject>();
            // Each left fish travels in turn. Setting isMove makes Update swing it while it moves.
            for (int i = 1; i <= left_num; i++)
            {
                rightMoveGo = null;
                leftMoveGo = null;
                isMove = true;
                leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                Vector3 enter_p = new Vector3(-1.2f,0f,0f);
                // The wait equals distance over speed 5, matching the iTween speed, so the next
                // step begins as the fish arrives.
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));
             
                yield return new WaitForSeconds(time);
                // 0.34 is 1.7 / 5, the run from x -1.2 to 0.5. Waiting 0.1 s less lets the net
                // start its 0.1 s drop and meet the fish at 0.5.
                time = 0.34f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("x", 0.5f, "easeType", "Linear", "speed", 5f));
                
                yield return new WaitForSeconds(time-0.1f);
                // The first s_num fish are caught, with fish i taken by net i.
                if (i <= s_num)
                {
                    GameObject go = rightFish.transform.Find(i.ToString()).gameObject;
                    iTween.MoveTo(go, iTween.Hash("x", 0.5f,"y",0, "easeType", "Linear", "time", 0.1f));
                    yield return new WaitForSeconds(0.1f);
                    go.transform.position = new Vector3(0.5f, 0f, 0f);
                    // Parenting the fish to the net makes it rise with the net and vanish when the
                    // net is deactivated.
                    leftMoveGo.transform.parent = go.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;
                    iTween.MoveTo(go, iTween.Hash("y", 4.8f, "easeType", "Linear", "time", 0.7f));
                    yield return new WaitForSeconds(0.7f);
                    go.SetActive(false);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                    // Uncaught fish fill slots from 1: with s_num 2, fish 3 goes to slot 1. Hidden
                    // slots still give positions for any extra fish.
                    time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find((i - s_num).ToString()).position) / 5f;
                    iTween.MoveTo(leftMoveGo, iTween.Hash("position", buttonGo.transform.Find((i - s_num).ToString()).position, "easeType", "Linear", "speed", 5f));
                    yield return new WaitForSeconds(time);
                    fishList.Add(leftMoveGo);
                    leftMoveGo.transform.parent = buttonGo.transform;
                }
                // Stops the swing and restores the fish's draw order and upright pose.
                isMove = false;
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
            }
            yield return new WaitForSeconds(0.3f);
            // The answer is correct when the number of nets equals the subtrahend.
            if (right_num == s_num)
            {
                m_currentTestIsCorrect = true;
                // Moving the holder carries all of its slot children with it.
                iTween.MoveTo(buttonGo, iTween.Hash("x", 4, "easeType", "Linear", "speed", 5f));
                // Lights 58 upper and lower point pairs one at a time, 0.03 s apart, about 1.74 s
                // in total.
                for (int i = 1; i <= 58; i++)
                {
                    borderGo.transform.Find("UpPoint/" + i.ToString()). 
                        GetComponent<SpriteRenderer>().enabled = false;
                    borderGo.transform.Find("UpPoint/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
                    borderGo.transform.Find("DownPoint/" + i.ToString()). 
                        GetComponent<SpriteRenderer>().enabled = false;
                    borderGo.transform.Find("DownPoint/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.03f);
                }
            }
            else if (right_num > s_num)
            {
                m_currentTestIsCorrect = false;
                // Too few nets: fishList holds left - s_num fish but left - right were expected,
                // so indices from left - right onward are extras. For example, left 9, right 4, s
                // 2 gives 7 fish and flashes indices 5 and 6 with a red tint, twice, at 0.2 s
                // intervals.
                for (int i = left_num - right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = 
                        new Vector4(255f / 255f, 7f / 255f, 36f / 255f, 1f);
                    fishList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num - right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num - right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num - right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                m_currentTestIsCorrect = false;
                // Too many nets leave slots left - s_num + 1 to left - right empty. For example,
                // left 9, right 4, s 5 flashes slot 5.
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = 
                        new Vector4(255f / 255f, 7f / 255f, 36f / 255f, 1f);
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num - s_num + 1; i <= left_num - right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
            }
        }
        else if(typeArr[m_currentTest] == "addition")
        {
            // Unchosen right fish are hidden.
            for (int i = s_num + 1; i <= 10; i++)
            {
                rightFish.transform.Find(i.ToString()).gameObject.SetActive(false);
            }
            // Slots that will receive right fish are mirrored to face the same way as those fish.
            for (int i = left_num + 1; i <= left_num + s_num; i++)
            {
                buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0, 180f, 0f);
            }
            // Visible slots get the plain Fish sprite; the arriving fish land on top of them.
            for (int i = 1; i <= left_num + right_num; i++)
            {
                buttonGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite =
                    Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
            }
            yield return new WaitForSeconds(0.2f);
            List<GameObject> fishList = new List<GameObject>();
            // Left fish fill slots 1 to left_num, then the chosen right fish fill the slots after
            // them.
            for (int i = 1; i <= left_num + s_num; i++)
            {
                rightMoveGo = null;
                leftMoveGo = null;
                isMove = true;
                if (i <= left_num)
                {
                    leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
                    leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                    Vector3 enter_p = new Vector3(-3.4f, 0f, 0f);
                    float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5f;
                    iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));

                    yield return new WaitForSeconds(time);
                    // 0.28 is 1.4 / 5, the run from x -3.4 to -2.
                    time = 0.28f;
                    iTween.MoveTo(leftMoveGo, iTween.Hash("x", -2f, "easeType", "Linear", "speed", 5f));

                    yield return new WaitForSeconds(time);
                    time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position) / 5f;
                    iTween.MoveTo(leftMoveGo, iTween.Hash("position", buttonGo.transform.Find(i.ToString()).position, "easeType", "Linear", "speed", 5f));
                    yield return new WaitForSeconds(time);
                    isMove = false;
              
                    leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                    leftMoveGo.transform.eulerAngles = Vector3.zero;
                    fishList.Add(leftMoveGo);
                }
                else
                {
                    // Right fish are numbered from 1 again, so slot i takes right fish i -
                    // left_num.
                    rightMoveGo = rightFish.transform.Find((i - left_num).ToString()).gameObject;
                    rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                    Vector3 enter_p = new Vector3(3.4f, 0f, 0f);
                    float time = Vector3.Distance(rightMoveGo.transform.position, enter_p) / 5f;
                    iTween.MoveTo(rightMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));

                    yield return new WaitForSeconds(time);
                    time = 0.28f;
                    iTween.MoveTo(rightMoveGo, iTween.Hash("x", 2, "easeType", "Linear", "speed", 5f));

                    yield return new WaitForSeconds(time);
                    time = Vector3.Distance(rightMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position) / 5f;
                    iTween.MoveTo(rightMoveGo, iTween.Hash("position", buttonGo.transform.Find(i.ToString()).position, "easeType", "Linear", "speed", 5f));
                    yield return new WaitForSeconds(time);
                    isMove = false;

                    rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                    // Right fish keep their mirrored facing after landing.
                    rightMoveGo.transform.eulerAngles = new Vector3(0, 180f, 0f);
                    fishList.Add(rightMoveGo);
                }
            }
            yield return new WaitForSeconds(0.3f);

            if (right_num == s_num)
            {
                m_currentTestIsCorrect = true;
                // Lights 56 point pairs under the Up and Down border copies, 0.03 s apart.
                for (int i = 1; i <= 56; i++)
                {
                    borderGo.transform.Find("Up/Point/" + i.ToString()).
                        GetComponent<SpriteRenderer>().enabled = false;
                    borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
                    borderGo.transform.Find("Down/Point/" + i.ToString()).
                        GetComponent<SpriteRenderer>().enabled = false;
                    borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.03f);
                }
            }
            else if (right_num < s_num)
            {
                m_currentTestIsCorrect = false;
                // Too many chosen: fishList holds left + s fish but left + right were expected.
                // For example, 5 + 4 with 6 chosen flashes indices 9 and 10.
                for (int i = left_num + right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color =
                        new Vector4(255f / 255f, 7f / 255f, 36f / 255f, 1f);
                    fishList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                m_currentTestIsCorrect = false;
                // Too few chosen: the empty slots left + s + 1 to left + right flash. For example,
                // 5 + 4 with 2 chosen flashes slots 8 and 9.
                for (int i = left_num + s_num + 1; i <= left_num + right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = 
                        new Vector4(255f / 255f, 7f / 255f, 36f / 255f, 1f);
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + s_num + 1; i <= left_num + right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + s_num + 1; i <= left_num + right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + s_num + 1; i <= left_num + right_num; i++)
                {
                    buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
            }
        } 
        else
        {
            // Mixed question, in two phases: the added fish join the left group, then the whole
            // left group crosses the nets into the right grid.
            GameObject addFish = parentGo.transform.Find("AddFish").gameObject;
            GameObject subFish = parentGo.transform.Find("SubFish").gameObject;
            // Right-grid slots get the plain Fish sprite and become landing marks.
            foreach (Transform child in rightFish.transform)
            {
                child.GetComponent<SpriteRenderer>().sprite =
                Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
            }
            for (int i = 1; i <= addNum; i++)
            {
                rightMoveGo = null;
                leftMoveGo = null;
                isMove = true;
                leftMoveGo = addFish.transform.Find(i.ToString()).gameObject;
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                Vector3 enter_p = new Vector3(-3.4f, 0f, 0f);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));

                yield return new WaitForSeconds(time);
                time = 0.28f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("x", -2f, "easeType", "Linear", "speed", 5f));

                yield return new WaitForSeconds(time);
                // Added fish i flies to the hidden LeftFish placeholder numbered left_num + i.
                time = Vector3.Distance(leftMoveGo.transform.position, leftFish.transform.Find((left_num + i).ToString()).position) / 5f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("position", leftFish.transform.Find((left_num + i).ToString()).position, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                isMove = false;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
                // The arriving fish takes the placeholder's name and replaces it, so phase two can
                // find fish 1 to left_num + addNum by name. Destroy takes effect at the end of the
                // frame, before the next lookup, which only happens after further yields.
                leftMoveGo.name = (left_num + i).ToString();
                Destroy(leftFish.transform.Find((left_num + i).ToString()).gameObject);
                leftMoveGo.transform.parent = leftFish.transform;
            }

            // Phase two mirrors the subtraction run, with nets catching at x 3.7.
            yield return new WaitForSeconds(0.3f);

            List<GameObject> fishList = new List<GameObject>();
            for (int i = 1; i <= left_num + addNum; i++)
            {
                rightMoveGo = null;
                leftMoveGo = null;
                isMove = true;
                leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                Vector3 enter_p = new Vector3(2f, 0f, 0f);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));

                yield return new WaitForSeconds(time);
                time = 0.34f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("x", 3.7f, "easeType", "Linear", "speed", 5f));

                yield return new WaitForSeconds(time-0.1f);
                // The first subNum fish are caught, with fish i taken by net i.
                if (i <= subNum)
                {
                    GameObject go = subFish.transform.Find(i.ToString()).gameObject;
                    iTween.MoveTo(go, iTween.Hash("x", 3.7f,"y",0, "easeType", "Linear", "time", 0.1f));
                    yield return new WaitForSeconds(0.1f);
                    go.transform.position = new Vector3(3.7f, 0f, 0f);
                    leftMoveGo.transform.parent = go.transform;
                    leftMoveGo.transform.localPosition = Vector3.zero;
                    iTween.MoveTo(go, iTween.Hash("y", 4.8f, "easeType", "Linear", "time", 0.7f));
                    yield return new WaitForSeconds(0.7f);
                    go.SetActive(false);
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                    // Uncaught fish fill right-grid slots from 1, so fish i goes to slot i -
                    // subNum.
                    time = Vector3.Distance(leftMoveGo.transform.position, rightFish.transform.Find((i - subNum).ToString()).position) / 5f;
                    iTween.MoveTo(leftMoveGo, iTween.Hash("position", rightFish.transform.Find((i - subNum).ToString()).position, "easeType", "Linear", "speed", 5f));
                    yield return new WaitForSeconds(time);
                    fishList.Add(leftMoveGo);
                    leftMoveGo.transform.parent = rightFish.transform;
                }
                isMove = false;
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                leftMoveGo.transform.eulerAngles = Vector3.zero;
            }
            // The result left + addNum - subNum is judged against right_num.
            if (left_num + addNum - subNum == right_num)
            {
                m_currentTestIsCorrect = true;
                iTween.MoveTo(rightFish, iTween.Hash("x", 4, "easeType", "Linear", "speed", 5f));
                for (int i = 1; i <= 56; i++)
                {
                    borderGo.transform.Find("Up/Point/" + i.ToString()).
                        GetComponent<SpriteRenderer>().enabled = false;
                    borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
                    borderGo.transform.Find("Down/Point/" + i.ToString()).
                        GetComponent<SpriteRenderer>().enabled = false;
                    borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.03f);
                }
            }
            else if (left_num + addNum - subNum > right_num)
            {
                m_currentTestIsCorrect = false;
                // Extras begin at index right_num. For example, left 5, add 4, sub 1 with right 6
                // gives 8 fish and flashes indices 6 and 7.
                for (int i = right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = 
                        new Vector4(255f / 255f, 7f / 255f, 36f / 255f, 1f);
                    fishList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = right_num; i < fishList.Count; i++)
                {
                    fishList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                m_currentTestIsCorrect = false;
                // Flashes right-grid slots from one past the result up to left_num + right_num.
                for (int i = left_num + addNum - subNum + 1; i <= left_num + right_num; i++)
                {
                    rightFish.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = 
                        new Vector4(255f / 255f, 7f / 255f, 36f / 255f, 1f);
                    rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + addNum - subNum + 1; i <= left_num + right_num; i++)
                {
                    rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + addNum - subNum + 1; i <= left_num + right_num; i++)
                {
                    rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(0.2f);
                for (int i = left_num + addNum - subNum + 1; i <= left_num + right_num; i++)
                {
                    rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        // Reports the result. m_duringAnimation is still set at this point.
        Finish();
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Applies the outcome to the player, the status bar and the question index.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Only a correct answer moves on, so a failure keeps the same question index.
            m_currentTest++;
            p_player.transform.position = p_beaconRight.transform.position;
            // Fraction of questions done. For example, after the third correct answer it is 3 / 5
            // = 0.6.
            float updateProgress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(updateProgress);
        }
        else
        {
            p_player.transform.position = p_beaconMiddle.transform.position;
            // This assignment replaces the one before it, so the player ends at the left beacon.
            p_player.transform.position = p_beaconLeft.transform.position;
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Hides the base method of the same name and simply forwards to it. Finish calls this version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Rebuilds the question at m_currentTest. Destroying the root removes every object built for
    /// the previous question.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the same question, unless an animation is running.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation) 
        {
            return;
        }
        // Clears any tablet hover preview still marked on the stored target.
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        // The question index is unchanged, so NewTest rebuilds the same problem with fresh
        // objects.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void InitBarrier()
    {
    }
}
