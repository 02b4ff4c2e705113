/*
 * Runs a number-line exercise of seven tests in which a cannon fires a bomb at a point on a number
 * line and the player matches that point to a number. InitGameVariables draws every answer up
 * front, BuildSectionUI builds one test's objects under a single parent, and NewTest destroys that
 * parent and rebuilds for the current test index. At levels 0 and 1 the player aims by pointing at
 * a tick of the line and clicking fires. At higher levels CannonMove fires at the answer on its
 * own and the player picks from three number buttons. Input flows through MouseActions into
 * MouseEnter, MouseDown and MouseExit, and coroutines set m_duringAnimation so input is ignored
 * while they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FindThePositionOnTheNumberLineManager : SectionManager
{
    /// <summary>
    /// Per-test objects, each parented under parentGo, so that destroying parentGo in NewTest
    /// removes one test's scene in one step.
    /// </summary>
    GameObject cannonGo, groundGo, bombGo, numGo, numberLineGo, parentGo, pageGo, selectButtonGo;
    bool isMove = false;
    /// <summary>
    /// clickNum is only ever reset to zero, so the answer lookups that add it use the plain test
    /// index.
    /// </summary>
    int clickNum = 0, m_currentTest = 0;

    /// <summary>
    /// World position the bomb flies to; it is set by aiming, by CannonMove, or reset to zero when
    /// a test is built.
    /// </summary>
    Vector3 p_bomb;
    /// <summary>
    /// numArr holds one answer per test; every entry of typeArr is set to 1, so
    /// numArr[m_currentTest * typeArr[m_currentTest] + clickNum] reduces to numArr[m_currentTest].
    /// </summary>
    int[] numArr, typeArr;
    /// <summary>
    /// Three candidate numbers per test, filled only when the level is above 1; the answer sits at
    /// index 2 until BuildSectionUI shuffles them.
    /// </summary>
    List<int[]> buttonNumList;
    int m_maxTest = 7;
    bool m_currentTestIsCorrect = false, m_duringAnimation = false;
    int m_currentLevel;
    GameObject Section4_Prefab, m_iOSConfirmButton, m_confirmedResult;

    /// <summary>
    /// Explicit 1 on the first member makes the following members 2, 3 and 4.
    /// </summary>
    enum chineseText
    {
        个位 = 1,
        十位,
        百位,
        千位
    }

    // Use this for initialization
    void Start()
    {
        // Order matters: the asset bundle must be loaded and the answers drawn before
        // BuildSectionUI reads Section4_Prefab and numArr.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void LoadAssetBundle()
    {
        // Loads the asset named Section2_Prefab; every cannon, line, bomb and card below is cloned
        // from its children.
        Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }

    protected override void InitGameVariables()
    {
        // Answers are drawn once here for all seven tests, so a redo or a rebuild keeps the same
        // number for a test.
        m_currentLevel = GameController.Instance.currentLevel;
        typeArr = new int[m_maxTest];
        numArr = new int[m_maxTest];
        buttonNumList = new List<int[]>();
        for (int i = 0; i < m_maxTest; i++)
        {
            typeArr[i] = 1;
            // Integer Random.Range excludes its upper bound, so ranNum is 1 to 10 and each value
            // has a one-in-ten chance.
            int ranNum = UnityEngine.Random.Range(1, 11);
            if (m_currentLevel == 0)
            {
                // Level 0: ranNum 3 to 10 (80%) gives a negative answer from -45 to -1, otherwise
                // an answer from 0 to 45.
                if (ranNum > 2)
                {
                    numArr[i] = UnityEngine.Random.Range(-45, 0);
                }
                else
                {
                    numArr[i] = UnityEngine.Random.Range(0, 46);
                }
            } else if (m_currentLevel == 1)
            {
                // Level 1: 80% gives -10 to -1, otherwise 0 to 10, matching the -10 to 10 line
                // built in BuildSectionUI.
                if (ranNum > 2)
                {
                    numArr[i] = UnityEngine.Random.Range(-10, 0);
                }
                else
                {
                    numArr[i] = UnityEngine.Random.Range(0, 11);
                }
            }
            else
            {
                // Higher levels: ranNum 2 to 10 (90%) gives -45 to -1, otherwise 0 to 4.
                if (ranNum > 1)
                {
                    numArr[i] = UnityEngine.Random.Range(-45, 0);
                }
                else
                {
                    numArr[i] = UnityEngine.Random.Range(0, 5);
                }

                int[] array = new int[3];
                // Two distractors from -45 to 4 are redrawn until they differ from the answer and
                // from each other, so the three buttons never repeat a value.
                array[0] = UnityEngine.Random.Range(-45, 5);
                while (array[0] == numArr[i])
                {
                    array[0] = UnityEngine.Random.Range(-45, 5);
                }
                array[1] = UnityEngine.Random.Range(-45, 5);
                while (array[1] == numArr[i] || array[1] == array[0])
                {
                    array[1] = UnityEngine.Random.Range(-45, 5);
                }
                array[2] = numArr[i];
                buttonNumList.Add(array);
            }
        }
    }

    void InitAllfont()
    {
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        // Resets the per-test state at each rebuild, because NewTest calls this method again for
        // every test and every redo.
        p_player.transform.position = new Vector3(-9.0f, -3.7f, 0);
        m_duringAnimation = false;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");
        clickNum = 0;
        p_bomb = Vector3.zero;

        parentGo = new GameObject("Parent");

        cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
        cannonGo.transform.position = new Vector3(0.0f, -5.9f, 0.0f);
        cannonGo.transform.parent = parentGo.transform;
        // Shows the aim guide and hides everything under Up/GameObject, whatever the previous test
        // left active.
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(true);
        foreach (Transform child in cannonGo.transform.Find("Up/GameObject"))
        {
            child.gameObject.SetActive(false);
        }

        numberLineGo = Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
        numberLineGo.transform.position = Vector3.zero;
        numberLineGo.transform.parent = parentGo.transform;

        GameObject collider = Instantiate(Section4_Prefab.transform.Find("Collider").gameObject);
        // Named explicitly because MoveNumberLine finds this object as parentGo's child
        // "Collider".
        collider.name = "Collider";
        collider.transform.position = numberLineGo.transform.position;
        collider.transform.parent = parentGo.transform;

        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;

        // Level 1 rebuilds the line as 21 ticks from -10 to 10 in 0.75 steps: clone i = 1 is named
        // -9 at x -6.75, clone i = 20 is named 10 at x 7.5.
        if (m_currentLevel == 1)
        {
            numberLineGo.transform.Find("0/Num").GetComponent<TextMesh>().text = "-10";
            for (int i = 1; i <= 10; i++)
            {
                Destroy(numberLineGo.transform.Find(i.ToString()).gameObject);
            }

            for (int i = 1; i <= 20; i++)
            {
                GameObject go = Instantiate(numberLineGo.transform.Find("0").gameObject);
                go.name = (-10 + i).ToString();
                go.transform.Find("Num").GetComponent<TextMesh>().text = go.name;
                go.transform.parent = numberLineGo.transform;
                go.transform.position = new Vector3(-7.5f + i * 0.75f, numberLineGo.transform.Find("0").position.y, 0);
            }
            numberLineGo.transform.Find("0").name = "-10";

            foreach (Transform child in collider.transform)
            {
                Destroy(child.gameObject);
            }

            // One 0.75-wide trigger per tick, centred at i * 0.75 and named by its value, so the
            // name of a clicked trigger is the value StartAnimation compares with the answer.
            for (int i = -10; i <= 10; i++)
            {
                GameObject go = new GameObject(i.ToString());
                go.transform.position = new Vector3(0 + i * 0.75f, numberLineGo.transform.position.y, 0);
                go.AddComponent<BoxCollider2D>().size = new Vector2(0.75f, 2);
                go.AddComponent<OnMouseAction>();
                go.transform.parent = collider.transform;
            }

            // Only the labels of -1, 0 and 1 stay visible; the player has to count ticks from
            // them.
            foreach (Transform child in numberLineGo.transform)
            {
                if (child.name != "1" && child.name != "0" && child.name != "-1")
                {
                    child.Find("Num").gameObject.SetActive(false);
                }
            }
        }
        else if (m_currentLevel > 1)
        {
            // Shifts the labels in tens toward the answer. C# integer division truncates toward
            // zero, so an answer of -23 gives (-28) / 10 = -2 and every label drops by 20, while 3
            // gives 8 / 10 = 0 and no shift.
            int c;
            if (numArr[m_currentTest] < 0)
            {
                c = (numArr[m_currentTest] - 5) / 10;
            }
            else
            {
                c = (numArr[m_currentTest] + 5) / 10;
            }
            for (int i = 0; i <= 10; i++)
            {
                numberLineGo.transform.Find(i + "/Num").GetComponent<TextMesh>().text = (int.Parse(numberLineGo.transform.Find(i + "/Num").GetComponent<TextMesh>().text) + c * 10).ToString();
            }
        }

        if (m_currentLevel < 2)
        {
            numGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
            // Levels 0 and 1 show the answer on one card; the player aims at where it lies.
            numGo.transform.Find("Num").GetComponent<TextMesh>().text = numArr[m_currentTest * typeArr[m_currentTest] + clickNum].ToString();
            numGo.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.1f;
            numGo.transform.position = new Vector3(0, 4, 0);
            numGo.transform.parent = parentGo.transform;
        }
        else
        {
            // Fisher–Yates style shuffle: each pass picks one of the 3 - i numbers still left and
            // removes it, so the buttons get a random order.
            List<int> numList = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                numList.Add (buttonNumList[m_currentTest][i]);
            }
            for (int i = 0; i < 3; i++)
            {
                GameObject go = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
                go.transform.parent = selectButtonGo.transform;
                go.AddComponent<BoxCollider2D>();
                go.AddComponent<OnMouseAction>();
                go.transform.position = new Vector3(-4 + i * 4, 4, 0);
                int k = UnityEngine.Random.Range(0, 3 - i);
                go.transform.Find("Num").GetComponent<TextMesh>().text = numList[k].ToString();
                go.transform.Find("Num").GetComponent<TextMesh>().characterSize = 0.1f;
                // The button is named by its number, which StartAnimation compares with the
                // answer.
                go.name = go.transform.Find("Num").GetComponent<TextMesh>().text;
                numList.Remove(numList[k]);
            }
            // Tick triggers are switched off here because the cannon, not the player, chooses the
            // point.
            collider.SetActive(false);
        }

        bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
        // Half-transparent while it serves as an aim preview; firing restores full opacity.
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
        bombGo.transform.position = Vector3.zero;
        bombGo.transform.parent = parentGo.transform;

        for (int i = 0; i < 8; i++)
        {
            cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(true);
        }

        if (m_currentLevel == 0)
        {
            // Only level 0 gets the page with Left and Right arrows, which MoveNumberLine scrolls
            // and toggles.
            pageGo = Instantiate(Section4_Prefab.transform.Find("Page").gameObject);
            pageGo.transform.parent = parentGo.transform;
            pageGo.transform.position = new Vector3(0, 2, 0);
        }

        if (m_currentLevel > 1)
        {
            StartCoroutine(CannonMove());
        }
    }

    void iOSMove()
    {
        // Aims along the line from the cannon pivot through the pointer and lands the bomb where
        // that line crosses y = 0, at x = -b / k.
        Vector2 mousePosition = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float mouseX = mousePosition.x;
        float mouseY = mousePosition.y;
        if (Input.GetMouseButton(0) && !m_duringAnimation && mouseY < 5 && mouseY > -5)
        {
            Vector3 point0 = cannonGo.transform.Find("Up").position;
            Vector3 point1 = new Vector3(mouseX, mouseY, 0);
            float k;
            // With the pointer at x = 0 the slope is set to 0, which also zeroes the rotation
            // further down.
            if (mouseX != 0)
            {
                k = (point0.y - point1.y) / (point0.x - point1.x);
            }
            else
            {
                k = 0;
            }
            float b = (point0.y - point0.x * k);
            // Clamps the landing point to the line's ends at x = -7.5 and 7.5, choosing the end by
            // the sign of the slope and then recomputing the line through it.
            if (-b / k < -7.5f || -b / k > 7.5f)
            {
                if (k < 0)
                {
                    point1 = new Vector3(-7.5f, 0, 0);
                }
                else
                {
                    point1 = new Vector3(7.5f, 0, 0);
                }
                k = (point0.y - point1.y) / (point0.x - point1.x);
                b = (point0.y - point0.x * k);
            }
            p_bomb = new Vector3(-b / k, 0, 0);
            bombGo.transform.position = p_bomb;
            float r_z;
            // Rotation is the aim line's angle from vertical. With the pivot at (0, -4) and the
            // pointer at (2, 0): k = 2, b = -4, the landing x is 2, and r_z = atan(2) in degrees
            // (63.4) minus 90, or about -26.6.
            if (k < 0)
            {
                r_z = Mathf.Atan(k) * 180 / Mathf.PI + 90;
            }
            else if (k > 0)
            {
                r_z = Mathf.Atan(k) * 180 / Mathf.PI - 90;
            }
            else
            {
                r_z = 0;
            }
            cannonGo.transform.Find("Up").eulerAngles = new Vector3(0.0f, 0.0f, r_z);
            // A guide segment stays visible only while its far edge is nearer the pivot than the
            // bomb's near edge, so the dashed line stops short of the bomb.
            for (int i = 0; i < 20; i++)
            {
                float dis_fullLine = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/" + i.ToString()).position, point0) + cannonGo.transform.Find("Up/FullLine/" + i.ToString()).GetComponent<Renderer>().bounds.size.y / 2;
                float dis_bomb = Vector3.Distance(bombGo.transform.position, point0) - bombGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
                if (dis_fullLine < dis_bomb)
                {
                    cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Tablet input needs two steps. For the arrows and choice buttons a press highlights, and a
    /// release on the same object (m_obj) acts. For ticks a touch records the pick in
    /// m_confirmedResult, and pressing the confirm button fires it.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {	
		if (sender.name == "Left" || sender.name == "Right" || sender.transform.parent == selectButtonGo.transform)
		{
			if (eventString == "down")
			{
				MouseEnter (sender);
			}

			if (eventString == "up" && m_obj == sender)
			{
				MouseDown (sender);
			}

			if (eventString == "exit" && m_obj == sender)
			{
				MouseExit (sender);
			}
		}
		else
		{
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "enter")
				{
					// Clears the highlight on the earlier pick before the new one replaces it.
					if (m_confirmedResult)
					{
						MouseExit (m_confirmedResult);
					}
					MouseEnter (sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton (true);
				}	
				
				if (eventString == "down")
				{
					MouseEnter (sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton (true);
				}
			}
			
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				// Fires at the stored pick and passes false to ChangeiOSConfirmButton so the pick
				// has to be made again.
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}		
		}
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before the base handler, so that while an animation runs no event reaches the
        // base class either.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest();
        }

        // Status-bar controls are left to the base handler and never reach aiming or firing.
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
            // On desktop any event other than enter or down, such as up or exit, is handled as an
            // exit.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else
            {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// Object last entered or pressed; the tablet path acts on a release or exit only when the
    /// event's object is this one.
    /// </summary>
    private GameObject m_obj;
    void MouseDown(GameObject sender)
    {
        // Arrows scroll the line; any other object, tick trigger or choice button, fires.
        if (sender.name == "Left" || sender.name == "Right")
        {
            StartCoroutine(MoveNumberLine(sender));
        }
        else
        {
            StartCoroutine(StartAnimation(sender));
        }
    }

    void MouseExit(GameObject sender)
    {
        m_obj = null;
        if (sender.name == "Left" || sender.name == "Right")
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        } else if (sender.transform.parent == selectButtonGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }

    void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        if (sender.name == "Left" || sender.name == "Right")
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        } else if (sender.transform.parent == selectButtonGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else
        {
            // A tick trigger: the bomb preview moves onto it and the cannon and guide are aimed as
            // in iOSMove, but without clamping because triggers lie on the line.
            p_bomb = sender.transform.position;
            bombGo.transform.position = p_bomb;
            Vector3 point0 = cannonGo.transform.Find("Up").position;
            Vector3 point1 = bombGo.transform.position;
            float k = (point0.y - point1.y) / (point0.x - point1.x);
            float r_z;
            if (k < 0)
            {
                r_z = Mathf.Atan(k) * 180 / Mathf.PI + 90;
            }
            else if (k > 0)
            {
                r_z = Mathf.Atan(k) * 180 / Mathf.PI - 90;
            }
            else
            {
                r_z = 0;
            }
            cannonGo.transform.Find("Up").eulerAngles = new Vector3(0.0f, 0.0f, r_z);
            for (int i = 0; i < 20; i++)
            {
                float dis_fullLine = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/" + i.ToString()).position, point0) + cannonGo.transform.Find("Up/FullLine/" + i.ToString()).GetComponent<Renderer>().bounds.size.y / 2;
                float dis_bomb = Vector3.Distance(bombGo.transform.position, point0) - bombGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
                if (dis_fullLine < dis_bomb)
                {
                    cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(false);
                }
            }
        }
    }

    VectorLine line;
    bool draw = false;
    Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Draws a line from just below go to the top of the "GameObject" sprite of each array entry
    /// from index num1 up to num; when the level is above 1 and num1 is 0 the far end is pinned to
    /// x -7.6.
    /// </summary>
    void drawBundleLines(List<GameObject> array, GameObject go, int num, int num1)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        for (int i = num1; i < num; i++)
        {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            if (m_currentLevel > 1 && num1 == 0)
            {
                linePoints[1] = new Vector2(-7.6f, array [i].transform.position.y + array [i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
            }
            else
            {
                linePoints[1] = new Vector2(array [i].transform.position.x, array [i].transform.position.y + array [i].transform.Find ("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
            }
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0.4745098f, 0.64705884f, 0.62352943f, 1));
            line.Draw();
            ListLines.Add(line);
        }
        // The draw flag switches the vector canvas to world space and sorting order 2 only once
        // per drawing until DestroyLines clears it.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvas.GetComponent<Canvas>().sortingOrder = 2;
        }
        StartCoroutine(DestroyLines());
    }

    IEnumerator DestroyLines()
    {
        // The lines are removed 0.7 seconds after drawing.
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }

    IEnumerator CannonMove()
    {
        m_duringAnimation = true;
        // Finds the tick whose label equals the answer; if none matches, p_bomb keeps the zero set
        // in BuildSectionUI.
        foreach (Transform child in numberLineGo.transform)
        {
            if (child.Find("Num").GetComponent<TextMesh>().text == numArr[m_currentTest].ToString())
            {
                p_bomb = child.position;
                break;
            }
        }
        bombGo.SetActive(false);
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
        Vector3 point0 = cannonGo.transform.Find("Up").position;
        Vector3 point1 = p_bomb;
        float k = (point0.y - point1.y) / (point0.x - point1.x);
        float r_z;
        if (k < 0)
        {
            r_z = Mathf.Atan(k) * 180 / Mathf.PI + 90;
        }
        else if (k > 0)
        {
            r_z = Mathf.Atan(k) * 180 / Mathf.PI - 90;
        }
        else
        {
            r_z = 0;
        }
        // The timed steps run in order: a 0.5 s turn with a 0.7 s wait, a squash and return for
        // recoil (0.3 s and 0.2 s), a 0.5 s bomb flight from the muzzle, and a 0.5 s drop of the
        // cannon by 3 units.
        iTween.RotateTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("z", r_z, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.7f);
        bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        bombGo.SetActive(true);
        iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(cannonGo, iTween.Hash("y", cannonGo.transform.position.y - 3, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        // After the shot only the labels of ticks 4 to 6 stay visible, so the player must read the
        // bomb's value from its neighbours.
        for (int i = 0; i <= 10; i++)
        {
            if (i < 4 || i > 6)
            {
                numberLineGo.transform.Find(i + "/Num").gameObject.SetActive(false);
            }
        }

        m_duringAnimation = false;
    }

    IEnumerator MoveNumberLine(GameObject sender)
    {
        m_duringAnimation = true;
        sender.transform.Find("Enter").gameObject.SetActive(false);
        // Scrolls by sliding a relabelled clone in from one side while the old line slides out.
        // Pressing Right on labels 0 to 10 puts a clone labelled 10 to 20 at x + 15, and both move
        // 15 to the left over one second.
        GameObject go = Instantiate(numberLineGo);
        int p_n = 0, n_n = 0;
        if (sender.name == "Left")
        {
            p_n = -15;
            n_n = -10;
        }
        else
        {
            p_n = 15;
            n_n = 10;
        }
        go.transform.position = new Vector3(numberLineGo.transform.position.x + p_n, numberLineGo.transform.position.y, 0);
        foreach (Transform child in go.transform)
        {
            TextMesh tm = child.Find("Num").GetComponent<TextMesh>();
            tm.text = (int.Parse(child.Find("Num").GetComponent<TextMesh>().text) + n_n).ToString();
        }
        // Trigger names shift by the same 10, so a clicked trigger's name keeps matching the label
        // over it.
        foreach (Transform child in parentGo.transform.Find("Collider"))
        {
            Transform collider = child;
            collider.name = (int.Parse(child.name) + n_n).ToString();
        }
        iTween.MoveTo(go, iTween.Hash("x", go.transform.position.x - p_n, "time", 1.0f));
        iTween.MoveTo(numberLineGo, iTween.Hash("x", numberLineGo.transform.position.x - p_n, "time", 1.0f));
        yield return new WaitForSeconds(1.2f);
        // After the scroll, Right is hidden once the last label reaches 45 and Left once the first
        // reaches -45, the bounds of the answers at level 0.
        if (int.Parse(go.transform.Find("10/Num").GetComponent<TextMesh>().text) >= 45)
        {
            pageGo.transform.Find("Right").gameObject.SetActive(false);
        }
        else
        {
            pageGo.transform.Find("Right").gameObject.SetActive(true);
        }
        if (int.Parse(go.transform.Find("0/Num").GetComponent<TextMesh>().text) <= -45)
        {
            pageGo.transform.Find("Left").gameObject.SetActive(false);
        }
        else
        {
            pageGo.transform.Find("Left").gameObject.SetActive(true);
        }
        // The clone becomes the line; it is reparented so NewTest's Destroy(parentGo) removes it
        // too.
        Destroy(numberLineGo);
        numberLineGo = go;
        numberLineGo.transform.parent = parentGo.transform;
        m_duringAnimation = false;
    }

    IEnumerator StartAnimation(GameObject sender)
    {
		m_duringAnimation = true;
        if (m_currentLevel >= 1)
        {
            // Levels 1 and up reveal every label so the result can be checked.
            foreach (Transform child in numberLineGo.transform)
            {
                child.Find("Num").gameObject.SetActive(true);
            }
        }
		if (m_currentLevel < 2)
		{
	        // Levels 0 and 1 fire at the aimed point: the bomb starts at the muzzle, then the
	        // recoil, a 0.5 s flight and the cannon's drop follow.
	        bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
	        bombGo.SetActive(false);
	        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
	        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
	        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
	        yield return new WaitForSeconds(0.3f);
	        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
	        yield return new WaitForSeconds(0.2f);
	        bombGo.SetActive(true);
	        iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
	        yield return new WaitForSeconds(0.5f);
	        iTween.MoveTo(cannonGo, iTween.Hash("y", cannonGo.transform.position.y - 3, "easeType", "Linear", "time", 0.5f));
		}
        else
        {
            // Higher levels keep only the chosen button, which then acts as the number card.
            sender.transform.Find("Enter").gameObject.SetActive(false);
            foreach (Transform child in selectButtonGo.transform)
            {
                if (child != sender.transform)
                {
                    child.gameObject.SetActive(false);
                }
            }
            numGo = sender;
        }

        numGo.GetComponent<SpriteRenderer>().enabled = false;
        // Both branches compare with this value: the tick trigger's name at low levels, or the
        // button's number at higher ones.
        int num_right = numArr[m_currentTest * typeArr[m_currentTest] + clickNum];
        // The card's frame is hidden and its number flies to 0.7 above the bomb while shrinking to
        // half size.
        iTween.MoveTo(numGo.transform.Find("Num").gameObject, iTween.Hash("x", bombGo.transform.position.x, "y", bombGo.transform.position.y + 0.7f, "easeType", "Linear", "time", 0.5f));
        iTween.ScaleTo(numGo.transform.Find("Num").gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.7f);
        if (sender.name == num_right.ToString())
        {
            m_currentTestIsCorrect = true;
        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        if (m_currentTestIsCorrect)
        {
            Vector3 pos = Vector3.zero;
            // On success the number moves onto the matching tick label and takes on the label
            // colour.
            foreach(Transform child in numberLineGo.transform)
            {
                if(child.Find("Num").GetComponent<TextMesh>().text == num_right.ToString())
                {
                    pos = child.Find("Num").position;
                    break;
                }
            }
            iTween.MoveTo(numGo.transform.Find("Num").gameObject, iTween.Hash("position", pos, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            numGo.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(0.39215687f, 0.24705882f, 0.62352943f, 1);
            // For an answer of 0, a white copy of the number, placed 1 unit above the line, reads
            // that 0 is neither positive nor negative.
            if (num_right == 0)
            {
	            yield return new WaitForSeconds(0.5f);
				GameObject Chinese = null;
				Chinese = Instantiate(numGo.transform.Find("Num").gameObject);
				Chinese.transform.parent = parentGo.transform;
				Chinese.GetComponent<TextMesh>().text = "0既不是正数也不是负数";
				Chinese.GetComponent<TextMesh>().color = Color.white;
				Chinese.transform.position = new Vector3(0.0f, numberLineGo.transform.position.y + 1.0f);
            }
            yield return new WaitForSeconds(0.5f);
            Finish();
        }
        else
        {
            // On failure the number drops to y -5.1, and the beacon is placed at its x.
            iTween.MoveTo(numGo.transform.Find("Num").gameObject, iTween.Hash("y", -5.1f, "easeType", "Linear", "time", 1.0f));
            yield return new WaitForSeconds(1.0f);
            p_beaconMiddle.transform.position = new Vector3(numGo.transform.Find("Num").position.x, 0, 0);
            Finish();
        }
    }

    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Only a correct answer moves on; after the third correct test the bar shows 3 / 7,
            // about 0.43. A failure keeps the index, so a rebuild repeats the same answer.
            float barValue = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(barValue);
        }
        else
        {

            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second before reporting the test as finished.
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Everything of the current test hangs under parentGo, so BuildSectionUI starts from an
        // empty scene for the current index.
        Destroy(parentGo);
        BuildSectionUI();
    }

    void RedoCurrentTest()
    {
        // Ignored while an animation runs, so a rebuild cannot cut off a running coroutine.
        if (m_duringAnimation)
        {
            return;
        }

        // Clears any tablet pick and passes false to ChangeiOSConfirmButton before the rebuild
        // replaces the objects.
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    void InitBarrier()
    {
    }
}
