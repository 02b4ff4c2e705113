/*
 * Runs a cylinder surface-area exercise. Start loads the section prefab, draws a radius, a height
 * and a figure type for each of seven tests, and builds the scene for the current test.
 * BuildSectionUI builds one of three layouts by level, all under one parent object. MouseActions
 * sends pointer events to the hover and click handlers, and a click starts the StartAnimation
 * coroutine, which plays the worked solution, judges the choice and calls Finish. Finish moves
 * m_currentTest on only after a correct answer. NewTest destroys the parent and rebuilds, and
 * m_duringAnimation blocks input while a coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Vectrosity;

public class SurfaceAreaOfCylinderManager : SectionManager {

    /// <summary>
    /// Members are numbered from 1, so each member's value is its position counted from one.
    /// </summary>
    private enum chineseText
    {
        一 = 1,二,三,四,五,六,七,八,九
    }

    /// <summary>
    /// Root for the objects built for one test. NewTest destroys it, which removes its children
    /// with it.
    /// </summary>
    GameObject parentGo;
    /// <summary>
    /// Holds the answer buttons, named by their build index ("0", "1", …). In levels 0 and 2 the
    /// button named "0" always carries the correct answer, whatever position the shuffle gives it.
    /// </summary>
    GameObject selectButtonGo;
    GameObject shapeGo;
    /// <summary>
    /// Level 1 only: clicks made in the current test. clickNum / 2 picks the formula row and
    /// clickNum % 2 picks the slot in that row. It is reset to 0 in BuildSectionUI.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Level 1 formula rows, in order. Row 0 is created by Lv1StartAnimation and each later row is
    /// added after a row is finished correctly.
    /// </summary>
    List<GameObject> textGoList;

    /// <summary>
    /// Length of the three per-test arrays and the denominator of the progress passed to the status
    /// bar.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Indexed by m_currentTest. typeArr selects the prefab child paths used for the figure and the
    /// answer numbers.
    /// </summary>
    int[] typeArr;
    int[] r_Arr;
    int[] h_Arr;

    private int m_currentTest;
    /// <summary>
    /// Set by StartAnimation before it calls Finish, which reads it to choose between the success
    /// and failure paths.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions and RedoCurrentTest ignore input. Each coroutine sets it on entry
    /// and clears it when the player may act again.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;
    /// <summary>
    /// The button currently hovered or pressed. On tablets a release only counts as a click if it
    /// lands on this same object.
    /// </summary>
    private GameObject m_obj;

    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// When set, RedoCurrentTest clears its hover look before rebuilding the test.
    /// </summary>
    private GameObject m_confirmedResult;

    /// <summary>
    /// Lines drawn by drawBundleLines, kept so the next call and DestroyLines can remove them.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer reused for every line: a start point and an end point.
    /// </summary>
    Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};//设置线的顶点
    private VectorLine line;
    /// <summary>
    /// Makes sure the VectorCanvas is set to world space only once between DestroyLines resets.
    /// </summary>
    private bool draw = false;
  

    /// <summary>
    /// The order matters. Section_Prefab and the r/h/type arrays must exist before BuildSectionUI
    /// reads them for test 0.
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

    void Update()
    {
        
    }

    /// <summary>
    /// Loads the section prefab and gives the two Text/1 row templates the default Chinese font. A
    /// TextMesh also needs its MeshRenderer material set to the font's material, or the glyphs do
    /// not render.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
        Font font = ResourceManager.Instance.defaultChineseFont;
        Section_Prefab.transform.Find("Text/1/0").GetComponent<TextMesh>().font = font;
        Section_Prefab.transform.Find("Text/1/0").GetComponent<MeshRenderer>().material = font.material;
        Section_Prefab.transform.Find("Text/1/1").GetComponent<TextMesh>().font = font;
        Section_Prefab.transform.Find("Text/1/1").GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Fills the three arrays with one random test per slot. Random.Range with ints excludes its
    /// upper bound, so type is 1, 2 or 3.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        typeArr = new int[m_maxTest];
        r_Arr = new int[m_maxTest];
        h_Arr = new int[m_maxTest];
        for (int i=0;i<m_maxTest;i++)
        {
            int type = UnityEngine.Random.Range(1, 4);
            int r, h;
            r = h = 0;
            // Type 1 gives r > h: for example h = 5 makes r one of 6..10. Type 2 gives h > r, and
            // type 3 gives h > 2r: r = 4 makes h one of 9..13.
            if (type==1)
            {
                h = UnityEngine.Random.Range(1, 20);
                r = UnityEngine.Random.Range(h + 1, h + 6);
            }
            else if (type==2)
            {
                r = UnityEngine.Random.Range(1, 20);
                h = UnityEngine.Random.Range(r + 1, r + 6);
            }
            else
            {
                r = UnityEngine.Random.Range(1, 10);
                h = UnityEngine.Random.Range(2 * r + 1, 2 * r + 6);
            }

            //!判断是第几关！！
            if (m_currentLevel > 1)
            {
                // From level 2 on, the type is drawn again as 0 or 1 to pick the level-3 figure
                // and answer set. r and h still come from the draw above.
                type = UnityEngine.Random.Range(0, 2);
            }

            r_Arr[i] = r;
            h_Arr[i] = h;
            typeArr[i] = type;
        }
    }

    private void InitAllfont()
    {
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }



    /// <summary>
    /// Builds the scene for m_currentTest at the current level. It reads r_Arr, h_Arr and typeArr
    /// at that index, so InitGameVariables must have run first.
    /// </summary>
    protected override void BuildSectionUI()
    {
        //! set up player
        p_player.transform.position = new Vector3(-9f, -3.8f, 0.0f);

        m_duringAnimation = false;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite =
            p_assetBundle.LoadAsset<Sprite>("section2_Bg");

        //! instantiate background...etc
        parentGo = new GameObject("Parent");
        clickNum = 0;
        GameObject ground = GameObject.Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        ground.transform.parent = parentGo.transform;
        ground.name = "Ground";
        ground.transform.position = new Vector3(0, -5.5f, 0);
        // At level 2 and up the ground stays hidden until StartAnimation shows it after an answer.
        if (m_currentLevel > 1)
        {
            ground.SetActive(false);
        }

        List<Vector3> list = new List<Vector3>();
        // Level 0 answer slots sit side by side on the ground at x = -6, -2, 2 and 6. Their y puts
        // the button's bottom on the ground's top edge.
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector3 pos = new Vector3(-6 + i * 4, ground.transform.position.y + ground.GetComponent<SpriteRenderer>().bounds.size.y / 2 + Section_Prefab.transform.Find("Button").GetComponent<SpriteRenderer>().bounds.size.y / 2,
                    0);
                list.Add(pos);
            }
        }
        else if(m_currentLevel > 1)
        {
            // Level 2 and up stack four slots at x = 4, with y at 2.3, 0.8, -0.7 and -2.2.
            for (int i = 0; i < 4; i++)
            {
                Vector3 pos = new Vector3(4, 2.3f - 1.5f*i, 0);
                list.Add(pos);
            }
        }
            

        int r =  r_Arr[m_currentTest];
        int h = h_Arr[m_currentTest];

        // Levels 0 and 1 use the "Excrete" figure of the current type, with the top and bottom
        // parts labelled with r and the middle labelled with h.
        if (m_currentLevel < 2)
        {
            shapeGo = GameObject.Instantiate(Section_Prefab.transform.Find(typeArr[m_currentTest].ToString() + "/Excrete").gameObject);
            shapeGo.transform.parent = parentGo.transform;
            shapeGo.transform.position = Vector3.zero;
            shapeGo.transform.Find("Up/Num").GetComponent<TextMesh>().text = "r=" + r;
            shapeGo.transform.Find("Down/Num").GetComponent<TextMesh>().text = "r=" + r;
            shapeGo.transform.Find("Middle/Num").GetComponent<TextMesh>().text = "h=" + h;
        }

        GameObject questionGo = GameObject.Instantiate(Section_Prefab.transform.Find("Question").gameObject) ;
        questionGo.name = "Question";
        questionGo.transform.parent = parentGo.transform;

        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;

        // Level 0 shows four answers of the form "aπ+b". Button 0 is always the correct answer,
        // 4rπ+2h, which is the value StartAnimation works out as (2rπ + h)×2.
        if(m_currentLevel == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Button").gameObject);
                go.transform.parent = selectButtonGo.transform;
                go.name = i.ToString();
                // With r = 3 and h = 5 the buttons read 12π+10, 6π+5, 12π+5 and 6π+10 for indices
                // 0 to 3.
                int self_r = 4 * r;
                int self_h = 2 * h;
                if (i == 1)
                {
                    self_r = 2 * r;
                    self_h = h;
                }
                else if (i == 2)
                {
                    self_r = 4 * r;
                    self_h = h;
                }
                else if (i == 3)
                {
                    self_r = 2 * r;
                    self_h = 2 * h;
                }

                go.transform.Find("Num").GetComponent<TextMesh>().text = self_r.ToString() + "π+" + self_h + "";
                // Shifts the unit label 0.1 left for each one-digit number, so that it sits beside
                // shorter text. With 6π+5 it moves 0.2.
                if (self_r < 10)
                {
                    go.transform.Find("SI").localPosition = new Vector3(go.transform.Find("SI").localPosition.x - 0.1f, go.transform.Find("SI").localPosition.y, 0);
                }
                if (self_h < 10)
                {
                    go.transform.Find("SI").localPosition = new Vector3(go.transform.Find("SI").localPosition.x - 0.1f, go.transform.Find("SI").localPosition.y, 0);
                }


                // Removing each chosen slot from the list places the buttons in a random order
                // with no two buttons in the same slot.
                int j = UnityEngine.Random.Range(0, list.Count);
                go.transform.position = list[j];
                list.Remove(list[j]);
            }
        }
        else if(m_currentLevel == 1)
        {
            // Level 1 offers two word buttons, for the bottom face and the side face, in random
            // order. They stay hidden until Lv1StartAnimation shows them.
            int randomF = UnityEngine.Random.Range(0, 2);
            string[] textArr;
            if (randomF == 0)
            {
                textArr = new string[2] { "底面", "侧面" };
            }
            else
            {
                textArr = new string[2] { "侧面", "底面" };
            }
            for (int i = 0; i<2;i++)
            {
                GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Button1").gameObject);
                go.transform.parent = selectButtonGo.transform;
                go.name = i.ToString();

                go.transform.Find("S").gameObject.SetActive(true);
                go.transform.Find("Chinese").gameObject.SetActive(true);
                go.transform.Find("Chinese").GetComponent<TextMesh>().text = textArr[i];

                go.transform.position = new Vector3(2.4f + i * 3, -4.56f, 0);
                go.SetActive(false);
            }


            questionGo.GetComponent<TextMesh>().text = "求圆柱的表面积";
            // The figure from the level-0/1 branch is parked at the top left, hidden.
            // Lv1StartAnimation moves the whole cylinder there before swapping it for this figure.
            shapeGo.transform.position = new Vector3(-4.5f, 2.25f, 0);
            shapeGo.SetActive(false);

            GameObject wholeGo = GameObject.Instantiate(Section_Prefab.transform.Find(typeArr[m_currentTest].ToString() + "/Whole").gameObject);
            wholeGo.transform.position = Vector3.zero;
            wholeGo.transform.Find("R/Num").GetComponent<TextMesh>().text = "r=" + r;
            wholeGo.transform.Find("H/Num").GetComponent<TextMesh>().text = "" +  h;
            wholeGo.transform.parent = parentGo.transform;

            // The coroutine sets m_duringAnimation, so clicks are ignored while the intro plays.
            StartCoroutine(Lv1StartAnimation(wholeGo));
        }
        else
        {
            // Level 2 and up: one composite figure and four buttons, each holding a formula taken
            // from Num/<type>/<index>.
            questionGo.GetComponent<TextMesh>().text = "求下面物体的表面积";

            shapeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Lv3").gameObject);
            shapeGo.transform.parent = parentGo.transform;
            shapeGo.transform.position = new Vector3(-3.7f, 0.35f, 0);
            // Type 1 shrinks and lowers the figure's Up part. Other types show its Line child
            // instead, which StartAnimation hides again.
            if(typeArr[m_currentTest] == 1)
            {
                shapeGo.transform.Find("Up").localScale = new Vector3(0.6f, 0.6f, 0);
                shapeGo.transform.Find("Up").localPosition = new Vector3(0.0f, 0.36f, 0);
            }
            else
            {
                shapeGo.transform.Find("Line").gameObject.SetActive(true);
            }
            

            for (int i = 0; i < 4; i++)
            {
                GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Button2").gameObject);
                go.transform.parent = selectButtonGo.transform;
                go.name = i.ToString();

                // The formula is named after its button index, so StartAnimation can find it with
                // sender.Find(sender.name).
                GameObject numGo = GameObject.Instantiate(Section_Prefab.transform.Find("Num/" + typeArr[m_currentTest] + "/" + i).gameObject);
                numGo.name = i.ToString();
                numGo.transform.parent = go.transform;
                numGo.transform.localPosition = Vector3.zero;

                if(typeArr[m_currentTest] == 1)
                {
                    numGo.transform.localPosition = new Vector3(-0.075f, 0f, 0f);
                }

                // For type 0, on even test indices, the labels of button 0's formula change to the
                // "B" variant, so the correct formula's wording alternates between tests.
                if (typeArr[m_currentTest] == 0 && i == 0 && m_currentTest % 2 == 0)
                {
                    numGo.transform.Find("A_C/Chinese").GetComponent<TextMesh>().text = "B侧";
                    numGo.transform.Find("A_D/Chinese").GetComponent<TextMesh>().text = "B底";
                }

                int j = UnityEngine.Random.Range(0, list.Count);
                go.transform.position = list[j];
                list.Remove(list[j]);
            }
        }
    }

    /// <summary>
    /// Tablet input: a press highlights and records the button. Only a release on that same
    /// recorded button runs MouseDown, so dragging off and releasing elsewhere does nothing.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up")
        {
            if (m_obj != null && m_obj.Equals(sender))
            {
                m_obj = null;
                MouseDown(sender);
            }
        }
        if (eventString == "exit")
        {
            if (m_obj != null && m_obj.Equals(sender))
            {
                MouseExit(sender);
            }
        }
    }
    /// <summary>
    /// Handles all pointer events. During an animation every event is ignored. After the base
    /// handler, p_blocked can still stop handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;


        // The redo button rebuilds the test on press. The event then keeps flowing, so a redo
        // press inside the status bar stops at the parent check below.
        if (sender.Equals(base.p_redo))
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        // Other status-bar children are handled only by the base class.
        if(sender.transform.parent == p_statusBar.transform )
        {
            return;
        }

        // On desktop, "enter" highlights, "down" clicks, and any other event string resets the
        // highlight.
        if (ResourceManager.Instance.isTablet)
            iOSMouseActions(sender, eventString);

        else if (eventString == "enter")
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

    /// <summary>
    /// Every click starts the answer animation, which locks input until it clears
    /// m_duringAnimation.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        StartCoroutine(StartAnimation(sender));
    }

    /// <summary>
    /// Resets the hover look. Levels 0 and 1 restore the button's Bg tint to white. Level 2 and up
    /// hide the Enter overlay.
    /// </summary>
    void MouseExit(GameObject sender)
    {
        m_obj = null;
        if(m_currentLevel<2)
            sender.transform.Find("Bg").GetComponent<SpriteRenderer>().color = Vector4.one;

        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);

		}
    }

    /// <summary>
    /// Levels 0 and 1 tint the button background light blue. Level 2 and up show an Enter overlay
    /// instead.
    /// </summary>
    void MouseEnter(GameObject sender)
    {
        //! get current object 
        m_obj = sender;
        if(m_currentLevel < 2)
            sender.transform.Find("Bg").GetComponent<SpriteRenderer>().color = new Vector4(159f / 255f, 208f / 255f, 217f / 255f, 1);
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Draws one line from just below go to the top edge of each array item with an index in [num1,
    /// num). It first removes the lines from any earlier call.
    /// </summary>
    void drawBundleLines(List<GameObject> array,GameObject go,int num,int num1)
	{
        for (int i=0;i<ListLines.Count;i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = num1; i < num; i++)
			{
				linePoints[0] = new Vector2(go.transform.position.x,go.transform.position.y - 0.4f);
                // At level 2 and up, with num1 == 0, every line ends at x = -7.6 instead of above
                // its target.
                if(m_currentLevel > 1 && num1 == 0)
                {
                    linePoints[1] = new Vector2(-7.6f, array[i].transform.position.y+ array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
                }
                else
                {
                    linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
                }
				line = new VectorLine ("Line", linePoints, null, 0.05f);	//  创建线
                line.SetColor(new Vector4(121f / 255f, 165f / 255f, 159f / 255f, 1f));
                line.Draw();
                ListLines.Add(line);
        }
        // The canvas is switched to world space with sorting order 2 so the lines draw in the
        // scene with the sprites. The draw flag limits this to once per cycle.
        if(GameObject.Find("VectorCanvas"))
        {
            if(!draw)
            {
                draw = true;
                GameObject go1 = GameObject.Find("VectorCanvas");
                go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                go1.GetComponent<Canvas>().sortingOrder = 2;
            }
        }
        
        StartCoroutine(DestroyLines());
	}

    /// <summary>
    /// Removes the lines drawn by drawBundleLines after 0.7 seconds.
    /// </summary>
    private IEnumerator DestroyLines()
    {
        m_duringAnimation = true;

        yield return new WaitForSeconds(0.7f);

        draw = false;
        VectorLine.Destroy(ListLines);
    }

    /// <summary>
    /// Level 1 intro. After 2 seconds the whole cylinder glides to the parked figure's spot, then
    /// the two are swapped and a divider line is added.
    /// </summary>
    private IEnumerator Lv1StartAnimation(GameObject cylinderGo)
    {
        m_duringAnimation = true;

        yield return new WaitForSeconds(2f);

        iTween.MoveTo(cylinderGo, iTween.Hash("position", shapeGo.transform.position, "easeType", "Linear", "time", 0.8f));

        yield return new WaitForSeconds(1f);

        parentGo.transform.Find("Question").gameObject.SetActive(false);

        cylinderGo.SetActive(false);
        shapeGo.SetActive(true);

        GameObject lineGo = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        lineGo.transform.position = new Vector3(-1f, 0f, 0);
        lineGo.transform.parent = parentGo.transform;

        yield return new WaitForSeconds(0.5f);

        // A new list for each test. It starts with the first formula row at (0.3, 2.2), into which
        // the word buttons are dropped.
        textGoList = new List<GameObject>();

        GameObject textGo = GameObject.Instantiate(Section_Prefab.transform.Find("Text/1/0").gameObject);
        textGo.transform.position = new Vector3(0.3f, 2.2f, 0);
        textGo.transform.parent = parentGo.transform;
        textGoList.Add(textGo);

        foreach (Transform child in selectButtonGo.transform)
        {
            child.gameObject.SetActive(true);
        }

        // Input is enabled only once the answer buttons are visible.
        m_duringAnimation = false;
    }

    /// <summary>
    /// Plays the worked solution for the clicked button and judges it. Each level has its own
    /// branch, and every path except the mid-row level-1 steps ends in Finish.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;

        int r = r_Arr[m_currentTest];
        int h = h_Arr[m_currentTest];

        //! check the correctness of answer
        if (m_currentLevel == 0)
        {
            // Level 0: the clicked button is kept with its tint reset and the other three are
            // hidden.
            foreach (Transform child in selectButtonGo.transform)
            {
                if (child.gameObject.Equals(sender))
                {
                    sender.transform.Find("Bg").GetComponent<SpriteRenderer>().color = Vector4.one;
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }

            //! part one animation
            iTween.MoveTo(shapeGo, iTween.Hash("x", -3.15f, "easeType", "Linear", "time", 0.5f));
            // The top disk moves to the left edge of the middle rectangle while turning 90
            // degrees, and the figure slides to x = -3.15.
            iTween.MoveTo(shapeGo.transform.Find("Up").gameObject, iTween.Hash("x", -3.15f - shapeGo.transform.Find("Middle").GetComponent<SpriteRenderer>().bounds.size.x / 2, "easeType", "Linear", "time", 0.5f));
            iTween.RotateAdd(shapeGo.transform.Find("Up").gameObject, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));


            yield return new WaitForSeconds(0.6f);

            //! part two animation
            shapeGo.transform.Find("Down").gameObject.SetActive(false);
            // Snaps the disk exactly to the rectangle's left edge, in case the tween stopped
            // short, before it rolls.
            shapeGo.transform.Find("Up").position = new Vector3(shapeGo.transform.Find("Middle").position.x - shapeGo.transform.Find("Middle").GetComponent<SpriteRenderer>().bounds.size.x / 2, shapeGo.transform.Find("Up").position.y, 0);

            yield return new WaitForSeconds(0.2f);

            // The disk turns a full turn while moving across the rectangle's width. Both tweens
            // last 2 seconds, so the roll spans the rectangle's width.
            iTween.RotateAdd(shapeGo.transform.Find("Up").gameObject, iTween.Hash("z", -360, "easeType", "Linear", "time", 2f));

            iTween.MoveTo(shapeGo.transform.Find("Up").gameObject, iTween.Hash("x", shapeGo.transform.Find("Up").position.x + shapeGo.transform.Find("Middle").GetComponent<SpriteRenderer>().bounds.size.x, "easeType", "Linear", "time", 2f));

            yield return new WaitForSeconds(2.2f);

            GameObject smallHelpGo = GameObject.Instantiate(Section_Prefab.transform.Find("Text/0/SmallHelp").gameObject);
            smallHelpGo.transform.parent = parentGo.transform;
            smallHelpGo.transform.position = new Vector3(0.9f, 1.55f, 0);
            TextMesh text = smallHelpGo.GetComponent<TextMesh>();
            // Adds the circumference step to the template text. With r = 3 it ends in "3 = 6π".
            text.text = text.text + r + " = " + 2*r + "π";

            yield return new WaitForSeconds(1f);



            //! part three animation
            GameObject correctTextGo = null;
            // Three formula lines, 0.6 apart from y = 0.98. The second reads "= ( 2rπ + h)×2". The
            // third is "=" followed by a copy of button 0's text, the correct value.
            for (int i = 0; i < 3; i++)
            {

                GameObject textGo = GameObject.Instantiate(Section_Prefab.transform.Find("Text/0/Formula").gameObject);
                textGo.transform.parent = parentGo.transform;
                textGo.transform.position = new Vector3(1.4f, 0.98f - i * 0.6f, 0);

                if (i == 1)
                {
                    textGo.GetComponent<TextMesh>().text = "= ( " + 2 * r + "π + " + h + ")×2";
                }

                else if (i == 2)
                {
                    textGo.GetComponent<TextMesh>().text = "=";
                    correctTextGo = GameObject.Instantiate(selectButtonGo.transform.Find("0/Num").gameObject);
                    correctTextGo.GetComponent<TextMesh>().characterSize = textGo.GetComponent<TextMesh>().characterSize;
                    correctTextGo.GetComponent<TextMesh>().color = textGo.GetComponent<TextMesh>().color;
                    correctTextGo.transform.position = new Vector3(2.07f, textGo.transform.position.y, 0f);
                    // Each two-digit part pushes the copied answer 0.1 to the right. For 12π+10 it
                    // moves 0.2.
                    if (4 * r >= 10)
                    {
                        correctTextGo.transform.position = new Vector3(correctTextGo.transform.position.x + 0.1f, textGo.transform.position.y, 0f);
                    }
                    if (2 * h >= 10)
                    {
                        correctTextGo.transform.position = new Vector3(correctTextGo.transform.position.x + 0.1f, textGo.transform.position.y, 0f);
                    }

                    correctTextGo.transform.parent = parentGo.transform;
                }
                

                yield return new WaitForSeconds(1);
            }

            // The chosen button's number is detached so it can move while its button is hidden.
            GameObject t_go = sender.transform.Find("Num").gameObject;
            t_go.transform.parent = parentGo.transform;
            sender.SetActive(false);

            // The chosen answer first stops 0.5 below the correct line, then is judged by name,
            // since button "0" holds the correct value.
            iTween.MoveTo(t_go, iTween.Hash("x", correctTextGo.transform.position.x, "y", correctTextGo.transform.position.y - 0.5f, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(t_go, iTween.Hash("x", 0.75f, "y", 0.75f, "easeType", "Linear", "time", 0.5f));

            yield return new WaitForSeconds(0.7f);
            if (sender.name == "0")
            {
                m_currentTestIsCorrect = true;

                //! correct

                iTween.MoveTo(t_go, iTween.Hash("position", correctTextGo.transform.position, "easeType", "Linear", "time", 0.5f));

                yield return new WaitForSeconds(0.7f);

            }
            else
            {
                m_currentTestIsCorrect = false;
                //! wrong

                for (int i = 0; i < 5; i++)
                {
                    // Flashes the wrong answer red and black five times, 0.2 seconds apart, then
                    // drops it off the bottom.
                    Color g_color;
                    if (i % 2 == 0)
                    {
                        g_color = Color.red;
                    }
                    else
                    {
                        g_color = Color.black;
                    }

                    t_go.GetComponent<TextMesh>().color = g_color;
                    yield return new WaitForSeconds(0.2f);
                }

                iTween.MoveTo(t_go, iTween.Hash("y", -5.15f, "easeType", "Linear", "time", 0.5f));

                yield return new WaitForSeconds(0.7f);

                // Moves the beacon to x = 1.53 before Finish.
                p_beaconMiddle.transform.position = new Vector3(1.53f, 0, 0);


            }

            Finish();
        }

        else if (m_currentLevel == 1)
        {


            // Level 1 branch.
            sender.transform.Find("Bg").GetComponent<SpriteRenderer>().color = Vector4.one;



            // The clicked word or value goes into slot clickNum % 2 of row clickNum / 2. For
            // example, click 3 fills slot 1 of row 1.
            GameObject arriveGo = textGoList[clickNum / 2].transform.Find((clickNum % 2).ToString()).gameObject;

            iTween.MoveTo(sender, iTween.Hash("position", arriveGo.transform.position, "easeType", "Linear", "time", 0.5f));

            yield return new WaitForSeconds(0.7f);

            sender.SetActive(false);


            arriveGo.transform.Find("S").GetComponent<TextMesh>().text = sender.transform.Find("S").GetComponent<TextMesh>().text;
            arriveGo.transform.Find("Chinese").GetComponent<TextMesh>().text = sender.transform.Find("Chinese").GetComponent<TextMesh>().text;

            arriveGo.transform.Find("Bg").gameObject.SetActive(false);
            arriveGo.transform.Find("S").gameObject.SetActive(true);

            // Only row 0 shows the word labels. Later rows show just the S text.
            if (clickNum / 2 == 0)
            {
                arriveGo.transform.Find("Chinese").gameObject.SetActive(true);
            }
           
            // After the first slot of a row, the second slot's background is lit and input is
            // unlocked. The row is judged only after its second slot is filled.
            if (clickNum % 2 == 0)
            {

                textGoList[clickNum / 2].transform.Find((clickNum % 2 + 1).ToString() + "/Bg").GetComponent<SpriteRenderer>().color = Color.white;

                m_duringAnimation = false;
            }
            else if (clickNum % 2 == 1)
            {
                // The reference template is Text/1/0 for row 0 and Text/1/1 for rows 1 and 2.
                int sprite_id = clickNum / 2;
                if (sprite_id > 1)
                {
                    sprite_id = 1;
                }
                // The reference column's start y depends on the figure type: 0, -1 or -0.5. Each
                // row sits 0.75 lower.
                float o_y = 0;
                if(typeArr[m_currentTest] == 1)
                {
                    o_y = 0;
                }
                else if(typeArr[m_currentTest] == 2)
                {
                    o_y = -1f;
                }
                else
                {
                    o_y = -0.5f;
                }

                //!大公式
                GameObject smallTextGo = GameObject.Instantiate(Section_Prefab.transform.Find("Text/1/" + sprite_id).gameObject);
                smallTextGo.transform.parent = parentGo.transform;
                smallTextGo.transform.Find("0").GetComponent<SpriteRenderer>().enabled = false;
                smallTextGo.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;
                smallTextGo.transform.position = new Vector3(-7.1f, o_y - clickNum / 2 * 0.75f, 0);
                smallTextGo.transform.localScale = new Vector3(1.5f, 1.5f, 0);

                if(sprite_id == 1)
                {
                    for (int i = 0; i < 2;i++)
                    {
                        smallTextGo.transform.Find(i.ToString() + "/S").gameObject.SetActive(true);
                        smallTextGo.transform.Find(i.ToString() + "/Bg").gameObject.SetActive(false);
                    }


                    // Row 2 shows the numbers r² and 2r in its reference. With r = 3 the reference
                    // shows 9 and 6.
                    if (clickNum / 2 > 1 )
                    {
                        smallTextGo.transform.Find("0/S").GetComponent<TextMesh>().text = (r * r).ToString();
                        smallTextGo.transform.Find("1/S").GetComponent<TextMesh>().text = (r * 2).ToString();
                    }

                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        smallTextGo.transform.Find(i.ToString() + "/S").gameObject.SetActive(true);
                        smallTextGo.transform.Find(i.ToString() + "/Chinese").gameObject.SetActive(true);
                        smallTextGo.transform.Find(i.ToString() + "/Bg").gameObject.SetActive(false);
                    }

                }


                yield return new WaitForSeconds(0.5f);


                //!移动
                List<GameObject> gg_list = new List<GameObject>();
                // Copies of both reference slots move to 1 unit below the player's slots. Each
                // copy's S text, and on row 0 its word label, is compared with the player's entry.
                for(int i=0;i<2;i++)
                {
                    GameObject gg = GameObject.Instantiate(smallTextGo.transform.Find(i.ToString()).gameObject);
                    gg.transform.parent = parentGo.transform;
                    gg.transform.position = smallTextGo.transform.Find(i.ToString()).position;
                    gg_list.Add(gg);

                    iTween.MoveTo(gg, iTween.Hash("x", arriveGo.transform.parent.Find(i.ToString()).position.x, "y", arriveGo.transform.parent.Find(i.ToString()).position.y - 1, "easeType", "Linear", "time", 0.5f));
                    iTween.ScaleTo(gg, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
                    if (gg.transform.Find("S").GetComponent<TextMesh>().text == arriveGo.transform.parent.Find(i.ToString() + "/S").GetComponent<TextMesh>().text)
                    {
                        m_currentTestIsCorrect = true;

                        if (clickNum/2==0 && gg.transform.Find("Chinese").GetComponent<TextMesh>().text != arriveGo.transform.parent.Find(i.ToString() + "/Chinese").GetComponent<TextMesh>().text)
                        {
                            m_currentTestIsCorrect = false;
                        }
                    }
                    else
                    {
                        m_currentTestIsCorrect = false;
                    }
                }



                yield return new WaitForSeconds(0.7f);

                // On a match the copies rise onto the player's slots.
                if (m_currentTestIsCorrect)
                {
                    foreach (GameObject gg in gg_list)
                    {
                        iTween.MoveTo(gg, iTween.Hash("y", gg.transform.position.y + 1, "easeType", "Linear", "time", 0.5f));
                    }

                    yield return new WaitForSeconds(0.7f);


                    // Click 5 completes row 2, the last row. The result row then shows 2r² + 2rh
                    // in π units, and Finish ends the test.
                    if (clickNum == 5)
                    {

                        //! result
                        GameObject resultGo = GameObject.Instantiate(Section_Prefab.transform.Find("Result").gameObject);
                        resultGo.transform.parent = parentGo.transform;
                        resultGo.transform.position = new Vector3(-7.1f, o_y - (clickNum / 2+1) * 0.75f, 0);

                        // With r = 3 and h = 7 this is 18 + 42 = 60, shown as "=60π".
                        int resultNum = 2 * r * r + 2 * r * h;
                        resultGo.GetComponent<TextMesh>().text = "=" + resultNum + "π";
                        // The unit label moves 0.15 right for each digit past the first, so 60
                        // moves it once and 120 moves it twice.
                        if (resultNum >= 10)
                        {
                            resultGo.transform.Find("SI").localPosition = new Vector3(resultGo.transform.Find("SI").localPosition.x + 0.15f, resultGo.transform.Find("SI").localPosition.y, 0);
                        }
                        if (resultNum >= 100)
                        {
                            resultGo.transform.Find("SI").localPosition = new Vector3(resultGo.transform.Find("SI").localPosition.x + 0.15f, resultGo.transform.Find("SI").localPosition.y, 0);
                        }
                        if(resultNum >= 1000)
                        {
                            resultGo.transform.Find("SI").localPosition = new Vector3(resultGo.transform.Find("SI").localPosition.x + 0.15f, resultGo.transform.Find("SI").localPosition.y, 0);
                        }

                        resultGo.transform.localScale = new Vector3(1.5f, 1.5f, 0);

                        // A larger copy of the result is put under the player's rows, at the next
                        // row's y.
                        GameObject resultGo1 = GameObject.Instantiate(resultGo);
                        resultGo1.transform.parent = parentGo.transform;
                        resultGo1.transform.localScale = new Vector3(2,2,0);
                        resultGo1.transform.position = new Vector3(0.3f, 2.2f - 1.1f * (clickNum / 2 + 1), 0);

                        Finish();
                    }
                    else
                    {
                        // Otherwise a new empty row is added 1.1 below the last one. The two
                        // buttons are relabelled for it: symbols r² and 2r for row 1, then their
                        // numeric values for row 2, in random order.
                        GameObject textGo = GameObject.Instantiate(Section_Prefab.transform.Find("Text/1/1").gameObject);
                        textGo.transform.position = new Vector3(0.3f, 2.2f - 1.1f * (clickNum / 2 + 1), 0);
                        textGo.transform.parent = parentGo.transform;
                        textGoList.Add(textGo);

                        yield return new WaitForSeconds(0.2f);

                        int random = UnityEngine.Random.Range(0, 2);
                        string[] textArr = null;
                        if (clickNum / 2 == 0)
                        {
                            if (random == 0)
                            {
                                textArr = new string[2] { "r²", "2r" };
                            }
                            else
                            {
                                textArr = new string[2] { "2r", "r²" };
                            }
                        }
                        else if (clickNum / 2 == 1)
                        {
                            if (random == 0)
                            {
                                textArr = new string[2] { (r * r).ToString(), (2 * r).ToString() };
                            }
                            else
                            {
                                textArr = new string[2] { (2 * r).ToString(), (r * r).ToString() };
                            }
                        }



                        for (int i = 0; i < 2; i++)
                        {

                            // Each button is replaced by a clone that keeps the same name and
                            // parent. The clone is active and unmoved, while the original was
                            // hidden and moved into a slot.
                            GameObject go = GameObject.Instantiate(selectButtonGo.transform.Find(i + string.Empty).gameObject);
                            GameObject.Destroy(selectButtonGo.transform.Find(i + string.Empty).gameObject);

                            go.name = i.ToString();
                            go.transform.parent = selectButtonGo.transform;
                            go.transform.Find("Chinese").gameObject.SetActive(false);
                            go.transform.Find("S").GetComponent<TextMesh>().text = textArr[i];
                            go.transform.Find("S").localPosition = Vector3.zero;
                            go.transform.position = new Vector3(2.4f + i * 3, -4.56f, 0);

                            Debug.Log(go.transform.position.x + "||" + go.transform.position.y + "||" + this.m_currentTest + "||" + this.clickNum + "||" + go.name);

                            go.SetActive(true);
                        }


                        // Unlocks input for the next row's first slot.
                        m_duringAnimation = false;
                    }


                }
                else
                {
                    sender.GetComponent<BoxCollider2D>().enabled = false;
                    p_player.transform.position = new Vector3(-9f, -3.48f, 0.0f);


                    // Wrong row: the row's texts flash red and dark red five times. The reference
                    // copies then settle onto the slots, and the slots fall to the button line at
                    // y = -4.56.
                    for (int i = 0; i < 5; i++)
                    {
                        Color g_color;
                        if (i % 2 == 0)
                        {
                            g_color = Color.red;
                        }
                        else
                        {
                            g_color = new Color(37f / 255, 0f, 0f, 1f);
                        }

                        for (int j = 0; j < 2; j++)
                        {
                            textGoList[clickNum / 2].transform.Find(j.ToString() + "/S").GetComponent<TextMesh>().color = g_color;
                            textGoList[clickNum / 2].transform.Find(j.ToString() + "/Chinese").GetComponent<TextMesh>().color = g_color;
                        }




                        yield return new WaitForSeconds(0.2f);
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        iTween.MoveTo(gg_list[i], iTween.Hash("position", textGoList[clickNum / 2].transform.Find(i.ToString()).position, "easeType", "Linear", "time", 0.2f));

                        iTween.MoveTo(textGoList[clickNum / 2].transform.Find(i.ToString()).gameObject, iTween.Hash("y", -4.56f, "easeType", "Linear", "time", 0.5f));
                    }


                    yield return new WaitForSeconds(0.7f);

                    // The beacon is placed at the failed row's first slot before Finish.
                    p_beaconMiddle.transform.position = new Vector3(textGoList[clickNum / 2].transform.Find("0").position.x, 0, 0);
                    Finish();
                }
            }

            // Runs after every level-1 click, including the one that ends the test. BuildSectionUI
            // sets it back to 0.
            ++clickNum;
        }
        else
        {
            // Level 2 and up: clear the highlight and the figure's Line, and hide every other
            // button.
            sender.transform.Find("Enter").gameObject.SetActive(false);

            shapeGo.transform.Find("Line").gameObject.SetActive(false);

            foreach (Transform child in selectButtonGo.transform)
            {
                if (!child.gameObject.Equals(sender))
                {
                    child.gameObject.SetActive(false);
                }
            }

            //! 1 part
            int num;
            // Type 0 has six helper pieces and type 1 has five. They appear one at a time, 0.5
            // seconds apart.
            if(typeArr[m_currentTest] == 0)
            {
                num = 6;
            }
            else
            {
                num = 5;
            }
            for (int i = 0; i < num; i++)
            {
                shapeGo.transform.Find("Help" + typeArr[m_currentTest] + "/" + i).gameObject.SetActive(true);

                yield return new WaitForSeconds(0.5f);
            }




            #region 公式部分
            //! 2 part
            GameObject correctGo = GameObject.Instantiate(Section_Prefab.transform.Find("Num/1/0").gameObject);
            // A Num/1/0 formula, recoloured orange, is used as a hidden layout target. Each helper
            // piece flies to the child with the same index.
            correctGo.transform.parent = parentGo.transform;
            correctGo.transform.position = new Vector3(-3.8f, -3.5f, 0);

            foreach (Transform child in correctGo.transform)
            {
                child.GetComponent<TextMesh>().color = new Vector4(255f / 255f, 178f / 255f, 44f / 255f, 1f);


                if (child.name != "Symbol")
                {
                    child.Find("Chinese").GetComponent<TextMesh>().color = new Vector4(255f / 255f, 178f / 255f, 44f / 255f, 1f);
                }
                else
                {
                    // For type 0 the template's brackets are blanked and its other symbols become
                    // "+".
                    if (typeArr[m_currentTest] == 0)
                    {
                        if (child.GetComponent<TextMesh>().text == "(" || child.GetComponent<TextMesh>().text == ")")
                        {
                            child.GetComponent<TextMesh>().text = null;
                        }
                        else
                        {
                            child.GetComponent<TextMesh>().text = "+";
                        }
                    }
                }
            }

            correctGo.SetActive(false);

            for (int i = 0; i < num; i++)
            {
                GameObject tgo = shapeGo.transform.Find("Help" + typeArr[m_currentTest] + "/" + i).gameObject;
                tgo.transform.Find(i + "").gameObject.SetActive(false);

                // In type 1, piece 4 lands halfway between children 4 and 5.
                if( i == 4 && typeArr[m_currentTest] == 1)
                {
                    iTween.MoveTo(tgo, iTween.Hash("x", (correctGo.transform.Find("4").position.x + correctGo.transform.Find("5").position.x) / 2, "y", correctGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(tgo, iTween.Hash("position", correctGo.transform.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
                }
            }

            yield return new WaitForSeconds(0.5f);

            // The helper pieces are swapped for the assembled formula once they have arrived.
            shapeGo.transform.Find("Help" + typeArr[m_currentTest]).gameObject.SetActive(false);
            correctGo.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            // Type 0 also shows two equal-area lines, built from copies of children 1 = 2 and 0 =
            // 3. correctGo is then replaced with a copy of button 0's formula, the correct answer.
            if(typeArr[m_currentTest] == 0)
            {
                GameObject A_C = GameObject.Instantiate(correctGo.transform.Find("1").gameObject);
                A_C.transform.parent = parentGo.transform;
                A_C.transform.position = new Vector3(-6, -4.34f, 0);

                GameObject equalGo = GameObject.Instantiate(correctGo.transform.Find("Symbol").gameObject);
                equalGo.transform.parent = parentGo.transform;
                equalGo.transform.position = new Vector3(-6f + 0.6f, -4.34f, 0);
                equalGo.GetComponent<TextMesh>().text = "=";

                GameObject B_C = GameObject.Instantiate(correctGo.transform.Find("2").gameObject);
                B_C.transform.parent = parentGo.transform;
                B_C.transform.position = new Vector3(-6f + 0.9f, -4.34f, 0);

               

                yield return new WaitForSeconds(0.5f);

                GameObject A_D = GameObject.Instantiate(correctGo.transform.Find("0").gameObject);
                A_D.transform.parent = parentGo.transform;
                A_D.transform.position = new Vector3(-6f + 1.9f, -4.34f, 0);
                
                GameObject equalGo1 = GameObject.Instantiate(correctGo.transform.Find("Symbol").gameObject);
                equalGo1.transform.parent = parentGo.transform;
                equalGo1.transform.position = new Vector3(-6f + 2.5f, -4.34f, 0);
                equalGo1.GetComponent<TextMesh>().text = "=";

                GameObject B_D = GameObject.Instantiate(correctGo.transform.Find("3").gameObject);
                B_D.transform.parent = parentGo.transform;
                B_D.transform.position = new Vector3(-6f + 2.8f, -4.34f, 0);

                yield return new WaitForSeconds(0.5f);

                correctGo = GameObject.Instantiate(selectButtonGo.transform.Find("0/0").gameObject);
                correctGo.transform.parent = parentGo.transform;
                correctGo.transform.position = new Vector3(-6f + 0.6f, -5.1f, 0);

                foreach (Transform child in correctGo.transform)
                {
                    child.GetComponent<TextMesh>().color = new Vector4(255f / 255f, 178f / 255f, 44f / 255f, 1f);


                    if (child.name != "Symbol")
                    {
                        child.Find("Chinese").GetComponent<TextMesh>().color = new Vector4(255f / 255f, 178f / 255f, 44f / 255f, 1f);
                    }

                }

                yield return new WaitForSeconds(0.5f);
            }
            #endregion


        



            // The correct formula stops 0.8 below the chosen button. The button's name then
            // decides the result.
            iTween.MoveTo(correctGo, iTween.Hash("x", sender.transform.Find(sender.name).position.x, "y", sender.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
            

            yield return new WaitForSeconds(0.7f);

            p_player.transform.position = new Vector3(-9f, -3.44f, 0.0f);

            // On a correct choice the formula settles onto the button, the button's own copy hides
            // beneath it, and the ground appears.
            if (sender.name == "0")
            {
                m_currentTestIsCorrect = true;

                //! correct
                iTween.MoveTo(correctGo, iTween.Hash("x", sender.transform.Find(sender.name).position.x, "y", sender.transform.position.y, "easeType", "Linear", "time", 0.5f));

                yield return new WaitForSeconds(0.5f);

                sender.transform.Find(sender.name).gameObject.SetActive(false);
                
                iTween.ColorFrom(parentGo.transform.Find("Ground").gameObject, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.5f));
                parentGo.transform.Find("Ground").gameObject.SetActive(true);

                yield return new WaitForSeconds(0.7f);


                Finish();
            }
            else
            {
                m_currentTestIsCorrect = false;
                //! wrong

                for (int i = 0; i < 5; i++)
                {
                    Color g_color;
                    if (i % 2 == 0)
                    {
                        g_color = Color.red;
                    }
                    else
                    {
                        g_color = new Color(37f / 255, 0f, 0f, 1f);
                    }

                    // Flashes every part of the chosen formula red and dark red, including the
                    // word labels of the non-symbol parts.
                    foreach(Transform child in sender.transform.Find(sender.name))
                    {
                        child.GetComponent<TextMesh>().color = g_color;
                        if(child.name != "Symbol")
                        {
                            child.Find("Chinese").GetComponent<TextMesh>().color = g_color;
                        }
                    }

                    yield return new WaitForSeconds(0.2f);
                }

                iTween.MoveTo(sender, iTween.Hash("y", -4.48f, "easeType", "Linear", "time", 0.5f));


                iTween.ColorFrom(parentGo.transform.Find("Ground").gameObject, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.5f));
                parentGo.transform.Find("Ground").gameObject.SetActive(true);




                yield return new WaitForSeconds(0.7f);
                // Moves the beacon to x = 1.4 before Finish.
                p_beaconMiddle.transform.position = new Vector3(1.4f, 0, 0);

                Finish();
            }
        }
    }

    /// <summary>
    /// Reports the result of the test just played. Only a correct answer moves m_currentTest on, so
    /// after a wrong answer the same r and h are used again.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            // After the third correct test, progress is 3 / 7, about 0.43.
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

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying the parent removes the old test's objects before the scene is built again for
    /// m_currentTest.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Rebuilds the current test with the same r, h and type. It is ignored while an animation is
    /// running.
    /// </summary>
    private void RedoCurrentTest()
    {
		if (m_duringAnimation) return;
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }


        //! get rid of iOS confirm button
        ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;

        NewTest();
    }

    private void InitBarrier()
    {
    }
}
