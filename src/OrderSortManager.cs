/*
 * Runs a seven-round ordering exercise: each round draws two distinct numbers from 1 to 10, shows
 * them as two star-filled walls, and has a bobbing screw cross the walls toward a hole.
 * InitGameVariables fixes every round's numbers and direction up front, and BuildSectionUI builds
 * one round under a single parent object. The mouse handlers route clicks either to MoveAnimation,
 * which swaps the walls, or to StartAnimation, which plays the crossing. The crossing succeeds
 * only when the first wall visited holds the smaller number. Finish reports the outcome to the
 * base section, and NewTest or RedoCurrentTest tear the round down and rebuild it, relying on the
 * shared wallList order, m_duringAnimation and o_y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderSortManager : SectionManager
{
    private GameObject parentGo;

    private GameObject holeGo;

    private GameObject wallGo;
    private GameObject screwGo;

    private int clickNum = 0;

    /// <summary>
    /// Gates the bobbing in Update; set true once a round is built and false as soon as a crossing
    /// starts.
    /// </summary>
    private bool isJump = false;

    /// <summary>
    /// Lowest y of the bob cycle and the height the screw is snapped to before each wall jump;
    /// StartAnimation raises it to the screw's height on top of each wall it crosses.
    /// </summary>
    private float o_y;

    /// <summary>
    /// Bob amplitude above o_y.
    /// </summary>
    private float hight = 1.2f;

    /// <summary>
    /// Screws that bob in Update, paired index by index with the direction flags in isUp.
    /// </summary>
    private List<GameObject> jumpList;

    /// <summary>
    /// The two walls, ordered so that index 0 is the lower wall after an arrow swap and the first
    /// wall the screw visits during a crossing.
    /// </summary>
    private List<GameObject> wallList;
    /// <summary>
    /// One pair of distinct numbers per round, indexed by m_currentTest.
    /// </summary>
    private List<int[]> numList;

    private List<bool> isUp;

    /// <summary>
    /// Per-round travel direction: true means the screw starts on the left and crosses rightward.
    /// </summary>
    private bool[] isRight;

    /// <summary>
    /// Rounds in the section; sizes isRight and numList and is the divisor of the success rate.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Advances only on success, so a failed round replays the same numbers and direction.
    /// </summary>
    private int m_currentTest;

    private bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, all mouse input and redo requests are ignored; MoveAnimation clears it at its
    /// end, while after a crossing it stays set until BuildSectionUI rebuilds the round.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// Object pressed on a tablet; a later release only counts as a click while this is set.
    /// </summary>
    private GameObject m_isDown;


    // prefabs
    private GameObject Section_Prefab;

    private GameObject m_iOSConfirmButton;

    private GameObject m_confirmedResult;

    /// <summary>
    /// The prefab must be loaded and numList filled before BuildSectionUI reads
    /// numList[m_currentTest].
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        LoadAssetBundle();

        InitAllfont();

        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        numList = new List<int[]>();

        isRight = new bool[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so index is 0 or 1, a coin flip for
            // the direction.
            int index = Random.Range(0, 2);

            if (index == 1)
            {
                isRight[i] = true;
            }
            else
            {
                isRight[i] = false;
            }

            List<int> amount = new List<int>();

            int[] single = new int[2];
            
            for (int k = 1; k <= 10; k++)
            {
                amount.Add(k);
            }

            // Removing the first draw keeps the pair distinct; if 4 is drawn first, the second
            // comes from the nine remaining values.
            single[0] = amount[Random.Range(0, amount.Count)];

            amount.Remove(single[0]);

            single[1] = amount[Random.Range(0, amount.Count)];

            numList.Add(single);
        }
    }

    private void InitAllfont()
    {
        Font zhFont = ResourceManager.Instance.defaultChineseFont;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }


    protected override void BuildSectionUI()
    {
        // Resets every piece of round state, so this serves both the first build and each rebuild
        // from NewTest.
        p_player.transform.position = new Vector3(-9f, -3.04f, 0f);

        GameObject Background = GameObject.Find("Background");

        Background.GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");

        m_duringAnimation = false;

        isJump = false;

        isUp = new List<bool>();

        jumpList = new List<GameObject>();

        wallList = new List<GameObject>();

        hight = 1.2f;

        clickNum = 0;

        // Everything the round creates hangs under this parent so NewTest can remove it with one
        // Destroy.
        parentGo = new GameObject("Parent");

        holeGo = Instantiate(Section_Prefab.transform.Find("Hole").gameObject);
        holeGo.transform.parent = parentGo.transform;

        int[] num = numList[m_currentTest];
        for (int i = 0; i < num.Length; i++)
        {
            GameObject wallGo = Instantiate(Section_Prefab.transform.Find("Wall").gameObject);
            // The wall's name carries its number; StartAnimation parses it back to compare the
            // walls and size the screw's growth.
            wallGo.name = num[i].ToString();

            // Only stars 1 to n are shown, so a wall for 3 shows three stars.
            for (int k = 1; k <= num[i]; k++)
            {

                wallGo.transform.Find("Star/" + k.ToString()).gameObject.SetActive(true);
            }

            float x = 0;
            float y = -1 + i * 2.5f;
            // By default index 0 sits at y -1 and index 1 at y 1.5. On level 0 the walls also sit
            // side by side at x -3 and 3, and the heights flip when the first number is larger, so
            // the larger number is always higher; 7 and 2 puts wall 7 at y 1.5 and wall 2 at y -1.
            if (m_currentLevel == 0)
            {
                x = -3 + i * 6;
                if (num[0] > num[1])
                {
                    y = 1.5f - 2.5f * i;
                }
            }
            else
            {
                // Other levels stack both walls on the centre line for the arrow to swap.
                x = 0;
            }
                wallGo.transform.position = new Vector3(x, y, 0);
            wallGo.transform.parent = parentGo.transform;
            wallList.Add(wallGo);
        }

        if (m_currentLevel == 0)
        {
            // Level 0 offers two half-transparent screws, one on each side; the one clicked sets
            // the direction.
            GameObject AddGo = Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
            AddGo.name = "Left";

            AddGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            AddGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            AddGo.AddComponent<BoxCollider2D>();

            AddGo.AddComponent<OnMouseAction>();

            AddGo.transform.parent = parentGo.transform;
            AddGo.transform.position = new Vector3(-6.8f, -3.74f, 0f);

            jumpList.Add(AddGo);

            isUp.Add(true);

            // Cloned after the collider and OnMouseAction were added, so the right screw is
            // clickable as well.
            GameObject AddGo1 = Instantiate(AddGo);

            AddGo1.name = "Right";
            AddGo1.transform.parent = parentGo.transform;


            AddGo1.transform.position = new Vector3(6.8f, -3.74f, 0f);

            jumpList.Add(AddGo1);

            o_y = -3.74f;

            isUp.Add(true);
        }
        else if (m_currentLevel != 0)
        {
            // Other levels have one screw whose side comes from the round's drawn direction.
            GameObject AddGo = Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
            AddGo.name = "Screw";

            AddGo.transform.parent = parentGo.transform;

            AddGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            AddGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            AddGo.AddComponent<BoxCollider2D>();

            AddGo.AddComponent<OnMouseAction>();

            if (isRight[m_currentTest])
            {
                AddGo.transform.position = new Vector3(-6.8f, -3.74f, 0f);
            }
            else
            {
                AddGo.transform.position = new Vector3(6.8f, -3.74f, 0f);
            }
            jumpList.Add(AddGo);

            o_y = -3.74f;

            isUp.Add(true);

            // The arrow's name 0_1 lists the wallList indices it swaps; MoveAnimation splits it on
            // the underscore.
            GameObject arrowGo = Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);

            // Placed at the height midway between the two walls.
            arrowGo.transform.position = new Vector3(4.7f, (wallList[0].transform.position.y + wallList[1].transform.position.y) / 2f, 0);
            arrowGo.transform.parent = parentGo.transform;
            arrowGo.name = "0_1";
        }

        // Only now does Update start bobbing the screws.
        isJump = true;
    }

    /// <summary>
    /// Tablet flow: a press highlights and remembers the object, a release then fires the click,
    /// and leaving the pressed object cancels it. The release only checks that something was
    /// pressed, and acts on the object that reports it.
    /// </summary>
    void iOSMouseActions(GameObject _gameObj, string _eventStr)
    {
        if (_eventStr == "down")
        {
            MouseEnter(_gameObj);
        }

        if (_eventStr == "up" && m_isDown != null)
        {
            MouseDown(_gameObj);

            m_isDown = null;

        }

        if (_eventStr == "exit" && _gameObj == m_isDown)
        {

            MouseExit(_gameObj);

            m_isDown = null;
        }
    }


    protected override void MouseActions(GameObject sender, string eventString)
    {

        // Input is dropped entirely while a swap or crossing is animating.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked) return;

        if ( sender == p_redo)
        {
            if ( eventString == "down")
                RedoCurrentTest();
        }

        // Objects under the status bar are left to the base handler.
        if ((sender.transform.parent == p_statusBar.transform))
        {
            return;
        }
        // Tablets use the press and release flow instead of hover events.
        if (ResourceManager.Instance.isTablet)
        {

			iOSMouseActions(sender,eventString);
			
			return;
        }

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

    private void MouseDown(GameObject sender)
    {

        clickNum += 1;
        // On level 0 each clickable object is a screw; on other levels the screw starts the
        // crossing and anything else swaps the walls.
        if (m_currentLevel == 0)
        {
            StartCoroutine(StartAnimation(sender));
        }
        else
        {
            if (sender.name == "Screw")
            {
                StartCoroutine(StartAnimation(sender));
            }
            else
            {
                StartCoroutine(MoveAnimation(sender));
            }
        }
    }

    private void MouseExit(GameObject sender)
    {

        // Restores the idle look: the arrow hides its Enter child, and a screw goes back to half
        // transparency.
        if (m_currentLevel != 0)
        {
            if (sender.name != "Screw")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
            }
            else
            {
                sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
                sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            }
        }
        else
        {
            sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
        }
    }

    private void MouseEnter(GameObject sender)
    {

        // Recorded for the tablet flow in iOSMouseActions; the highlight below reverses MouseExit.
        m_isDown = sender;

        if (m_currentLevel != 0)
        {
            if (sender.name != "Screw")
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            else
            {
                sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
                sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
            }
        }
        else
        {
            sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
            sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
        }
    }


    private IEnumerator MoveAnimation(GameObject sender)
    {

        // Clears the arrow's highlight before the swap.
        MouseExit(sender);
        m_duringAnimation = true;

        // The name 0_1 gives n1 = 0 and n2 = 1.
        string[] nameArr = sender.name.Split('_');
        int n1=int.Parse(nameArr[0]);
        Vector3 p1 = wallList[n1].transform.position;
        int n2 = int.Parse(nameArr[1]);

        Vector3 p2 = wallList[n2].transform.position;

        
        // The walls first meet at the midpoint height, side by side at x -2 and 2, and then each
        // glides to the other's start, trading places over one second.
        iTween.MoveTo(wallList[n1], iTween.Hash("x", -2, "y", (p2.y+p1.y)/2f, "easeType", "Linear", "time", 0.5f));
        iTween.MoveTo(wallList[n2], iTween.Hash("x", 2, "y", (p2.y + p1.y) / 2f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(wallList[n1], iTween.Hash("position", p2, "easeType", "Linear", "time", 0.5f));
        iTween.MoveTo(wallList[n2], iTween.Hash("position", p1, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        // Swapping the entries keeps index 0 bound to the lower position, so the success test
        // reads the new order. The arrow stays active for further swaps.
        GameObject go = wallList[n1];
        wallList[n1] = wallList[n2];
        wallList[n2] = go;

        m_duringAnimation = false;

        yield break;
    }

    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;

        // The clicked screw can't be clicked again during this round.
        sender.transform.GetComponent<BoxCollider2D>().enabled = false;

        // Starts from the round's drawn direction; level 0 overrides it with the side the player
        // picked.
        bool _isRight = isRight[m_currentTest];

        GameObject moveGo = sender;

        if (m_currentLevel == 0)
        {
            // Picking the right screw means the right wall is visited first, so the list is
            // swapped to keep index 0 as the first wall. The unpicked screw is hidden and dropped
            // from jumpList.
            if (sender.name == "Right")
            {
                GameObject go = wallList[0];
                wallList[0] = wallList[1];
                wallList[1] = go;

                _isRight = false;

                jumpList[0].SetActive(false);

                jumpList.Remove(jumpList[0]);
            }
            else
            {
                _isRight = true;

                jumpList[1].SetActive(false);

                jumpList.Remove(jumpList[1]);
            }
        }
        else
        {
            // Hiding the arrow ends swapping for this round.
            parentGo.transform.Find("0_1").gameObject.SetActive(false);

            // Lays the stacked walls out side by side. With index 0 smaller, index 0 goes to x -3
            // for a rightward round and to x 3 for a leftward one, so in both winning layouts
            // index 0 is on the screw's starting side.
            if ((int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && _isRight) || (int.Parse(wallList[0].name) > int.Parse(wallList[1].name) && !_isRight))
            {
                iTween.MoveTo(wallList[0], iTween.Hash("x", -3f, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(wallList[1], iTween.Hash("x", 3f, "easeType", "Linear", "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(wallList[0], iTween.Hash("x", 3f, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(wallList[1], iTween.Hash("x", -3f, "easeType", "Linear", "time", 0.5f));
            }
            // Waits a little longer than the 0.5 s move so the walls have settled before their
            // positions are read.
            yield return new WaitForSeconds(0.55f);
        }

        moveGo.transform.Find("Happy").gameObject.SetActive(true);

        // Sum of both numbers; each wall's share of it scales the growth, so the two increments
        // add up to 0.7.
        int allNum = numList[m_currentTest][0] + numList[m_currentTest][1];

        // Success when the first wall visited is smaller; 3 then 8 succeeds, 8 then 3 fails.
        if (int.Parse(wallList[0].name) < int.Parse(wallList[1].name))//成功
        {
            for (int i = 0; i < 2; i++)
            {
                // Stops Update from moving the screw while iTween drives it.
                isJump = false;
                // Snaps the screw to the bob base; on the second wall o_y is the height reached on
                // top of the first.
                moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0f);

                // Puts the screw's centre half its height above the wall's centre.
                float wy = wallList[i].transform.position.y + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;

                float wx;
                float distance;

                float jumpX;

                // wx is the near edge of the wall, 1.6 from its centre minus 0.4 per unit of screw
                // scale. distance reaches the same inset on the far edge and is negative when
                // moving left. jumpX starts the leap 0.5 short of wx.
                if (_isRight)
                {
                    wx = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x;
                    distance = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x - wx;
                    jumpX = wx - 0.5f;
                }
                else
                {
                    wx = wallList[i].transform.position.x + 1.6f - 0.4f * moveGo.transform.localScale.x;
                    distance = wallList[i].transform.position.x - 1.6f + 0.4f * moveGo.transform.localScale.x - wx;
                    jumpX = wx + 0.5f;
                }


                // Two-step leap onto the wall: up and past, then down onto wx.
                iTween.MoveTo(moveGo, iTween.Hash("x", jumpX, "y", wy + 0.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);

                iTween.MoveTo(moveGo, iTween.Hash("x", wx, "y", wy, "easeType", "Linear", "time", 0.3f));
                yield return new WaitForSeconds(0.3f);


                // Star pairs vanish as the screw passes, starting on the near side: 1/6 through
                // 5/10 when moving right, 5/10 through 1/6 when moving left.
                if (_isRight)
                {
                    wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
                }
                else
                {
                    wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
                }

                // Each of the four hops covers a quarter of distance, alternating 0.5 up and down,
                // with the next pair hidden 0.2 s into the hop.
                iTween.MoveTo(moveGo, iTween.Hash("x", wx + distance / 4, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.2f);

                if (_isRight)
                {
                    wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
                }
                else
                {
                    wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);

                iTween.MoveTo(moveGo, iTween.Hash("x", wx + distance / 2, "y", moveGo.transform.position.y - 0.5, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.2f);


                if (_isRight)
                {
                    wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
                }
                else
                {
                    wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
                }

                yield return new WaitForSeconds(0.31f);

                iTween.MoveTo(moveGo, iTween.Hash("x", wx + distance / 4f * 3, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.2f);

                if (_isRight)
                {
                    wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
                }
                else
                {
                    wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);

                iTween.MoveTo(moveGo, iTween.Hash("x", wx + distance, "y", moveGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.2f);


                if (_isRight)
                {
                    wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
                }
                else
                {
                    wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
                    wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.31f);

                // Wiggles by 5 degrees each way, then stands upright.
                moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
				
				yield return new WaitForSeconds(0.1f);
				
                moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
				
				yield return new WaitForSeconds(0.1f);
				
                moveGo.transform.eulerAngles = new Vector3(0, 0, 5);
				
				yield return new WaitForSeconds(0.1f);
				
                moveGo.transform.eulerAngles = new Vector3(0, 0, -5);
				
				yield return new WaitForSeconds(0.1f);
				
                moveGo.transform.eulerAngles = Vector3.zero;

                // Temporary pivot at the screw's bottom edge, so scaling grows it upward and keeps
                // its base on the wall.
                GameObject p = new GameObject("p");

                p.transform.position = new Vector3(moveGo.transform.position.x, moveGo.transform.position.y - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);

                p.transform.localScale = moveGo.transform.localScale;

                moveGo.transform.parent = p.transform;

                // Grows by the wall's share of 0.7; walls 3 and 7, summing to 10, add 0.21 and
                // then 0.49.
                iTween.ScaleTo(p, iTween.Hash("x", p.transform.localScale.x + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "y", p.transform.localScale.y + int.Parse(wallList[i].name) / (float)allNum * 0.7f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                if (i == 1)
                {
                    // After the second wall the pivot is set to 1.7, which equals 1 + 0.7 when the
                    // pivot started at scale 1.
                    p.transform.localScale = new Vector3(1.7f, 1.7f, 0);
                }
                // Reparenting back keeps the grown world scale, so the pivot can then be
                // destroyed.
                moveGo.transform.parent = parentGo.transform;

                // The new height becomes the base for the next wall jump.
                o_y = moveGo.transform.position.y;
                Destroy(p);
            }

            // Ground level -4.62 plus half the grown screw's height; the landing x of 6.3 or -6.3
            // lies past the far wall.
            float y = -4.62f + moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;

            float x = 0f;

            if (_isRight)
            {
                x = 6.3f;
            }
            else
            {
                x = -6.3f;
            }

            iTween.MoveTo(moveGo, iTween.Hash("x", x - 0.3f, "y", moveGo.transform.position.y + 0.5f, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.3f);

            iTween.MoveTo(moveGo, iTween.Hash("x", x, "y", y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.55f);

            // holeDistance is a quarter of the gap to the hole, so four hops end at the hole's x;
            // odd hops are raised 0.5.
            float holeDistance;

            if (_isRight)
            {
                holeDistance = (moveGo.transform.position.x - holeGo.transform.position.x) / -4;
            }
            else
            {
                holeDistance = (moveGo.transform.position.x - holeGo.transform.position.x) / -4;
            }

            for (int i = 1; i <= 4; i++)
            {

                iTween.MoveTo(moveGo, iTween.Hash("x", x + i * holeDistance, "y", y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.52f);
            }


            // Sinks the screw until its top sits 0.02 above ground level, into the hole.
            y = -4.62f - moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            iTween.MoveTo(moveGo, iTween.Hash("y", y + 0.02f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

            m_currentTestIsCorrect = true;

            Finish();
        }
        else//失败
        {
            // On failure the screw skips the walls and makes six hops, each a sixth of the gap,
            // straight to the hole's x. It then turns sad and drops to y -7.
            isJump = false;
            float distance = (moveGo.transform.position.x - holeGo.transform.position.x) / -6;

            moveGo.transform.position = new Vector3(moveGo.transform.position.x, o_y, 0f);

            float x = moveGo.transform.position.x;
            float y = moveGo.transform.position.y;
            for (int i = 1; i <= 6; i++)
            {

                iTween.MoveTo(moveGo, iTween.Hash("x", x + i * distance, "y", y + i % 2 * 0.5f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.52f);
            }

            moveGo.transform.Find("Happy").gameObject.SetActive(false);
            moveGo.transform.Find("Sad").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            iTween.MoveTo(moveGo, iTween.Hash("y", -7, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);

            m_currentTestIsCorrect = false;

            Finish();
        }
        yield break;
    }

    private void Finish()
    {
        // Only a correct round advances; after the third correct round the rate is 3/7, about
        // 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;

            float successRate = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();

            UpdateStatusBarOnSuccess(successRate);
        }
        else
        {
            UpdatePlayerOnFailure();

            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);

        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying the parent removes the hole, walls, screws and arrow. The rebuild reads
        // numList[m_currentTest], so the same round returns unless a success advanced it.
        Destroy(parentGo);

        m_isDown = null;

        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
        // Ignored mid-animation; otherwise the round is marked incorrect and rebuilt with its
        // original numbers and wall order.
        if (m_duringAnimation)
        {
            return;
        }
        if (m_confirmedResult)
            MouseExit(m_confirmedResult);

        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;

        NewTest();
    }

    private void InitBarrier()
    {
    }



    // Update is called once per frame
    void Update()
    {
        // Frame-based bob: each screw moves 0.025 per frame and turns at o_y and at o_y + hight,
        // so one full 1.2 cycle up and down takes 96 frames.
        if (!p_blocked && isJump)
        {
            for (int i = 0; i < jumpList.Count; i++)
            {
                GameObject jumpGo = jumpList[i];
                if (isUp[i])
                {
                    jumpGo.transform.position = new Vector3(jumpGo.transform.position.x, jumpGo.transform.position.y + 0.025f, 0);
                }
                else
                {
                    jumpGo.transform.position = new Vector3(jumpGo.transform.position.x, jumpGo.transform.position.y - 0.025f, 0);
                }

                float y = jumpGo.transform.position.y;

                if (y >= o_y + hight)
                {
                    isUp[i] = false;
                }
                else if (y <= o_y)
                {
                    isUp[i] = true;
                }
            }
        }
    }
}
