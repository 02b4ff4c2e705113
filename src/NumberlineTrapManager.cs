/*
 * Runs a number-line aiming exercise: each test gives the player one number at a time, and they
 * aim a cannon by dragging so that a bomb lands on the horizontal number line, which runs from
 * -7.5 to 7.5 in world x. Start generates every test's numbers up front. BuildSectionUI rebuilds
 * the scene under one parent object, and Update keeps steering the barrel and the landing preview.
 * A shot starts the StartAnimation coroutine, which splits the number into tens and ones blocks,
 * leaves a marker at the number's position, and checks it against the bomb's width. After each
 * number is placed, the scene is rebuilt for the next number, or Finish reports the result of the
 * test.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class NumberlineTrapManager : SectionManager {

    private GameObject cannonGo;
    private GameObject groundGo;
    private GameObject bombGo;
    private GameObject numBorderGo;
    private GameObject numGo;
    private GameObject numberLineGo;
    private GameObject parentGo;
    private GameObject decimalGo;
    private GameObject ballonGo;
    private bool isMove=false;
    /// <summary>
    /// Markers left by earlier numbers of the current test. They are detached before parentGo is
    /// destroyed and reattached afterwards, so they survive a rebuild within a test; NewTest starts
    /// a fresh list.
    /// </summary>
    List<GameObject> borderList = new List<GameObject>();

    /// <summary>
    /// All numbers in one flat array; test i begins at index i * typeArr[i], so three numbers per
    /// test need 21 slots.
    /// </summary>
    private int[] numArr;
    /// <summary>
    /// How many numbers each test asks for: 2 on levels 0 and 1, otherwise 3.
    /// </summary>
    private int[] typeArr;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    private int m_currentLevel;
    private GameObject Section4_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
    private VectorLine line;
    private int m_maxTest = 7;

    public NumberlineTrapManager() : base() {
    }

    /// <summary>
    /// The order matters: InitGameVariables must fill numArr before BuildSectionUI reads numArr for
    /// the first number to show.
    /// </summary>
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Aiming is only tracked while the base class has not blocked input.
    /// </summary>
    void Update() {
        if(!p_blocked)
        {
            iOSMove();
        }
    }

    protected override void LoadAssetBundle() {
        Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
    }

    /// <summary>
    /// Index of the number now being placed within the current test. BuildSectionUI resets it to 0,
    /// so a caller that rebuilds part-way through a test has to restore it.
    /// </summary>
    int clickNum=0;
    /// <summary>
    /// Where the aimed trajectory meets the line y = 0; StartAnimation flies the bomb here.
    /// </summary>
    Vector3 p_bomb=Vector3.zero;
    /// <summary>
    /// Level 0 pairs two numbers with the same ones digit and different tens digits. For example,
    /// ones digit 4 with tens digits 3 and 7 gives 34 and 74. Level 1 gives two distinct numbers in
    /// 10..99. Higher levels give one number in 1..9, one in 10..49 and one in 50..99.
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        typeArr = new int[m_maxTest];
        if (m_currentLevel == 0 || m_currentLevel == 1) {
            numArr = new int[m_maxTest * 2];
        }else {
            numArr = new int[m_maxTest * 3];
        }
        for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel == 0) {
                typeArr[i] = 2;
                int num = UnityEngine.Random.Range(1, 10);
                List<int> tempList = new List<int>();
                for(int j=0; j < 10; j++)
                {
                    tempList.Add(j);
                }
                numArr[i * typeArr[i]] = tempList[UnityEngine.Random.Range(0, tempList.Count)]*10 + num;
                // Removing the tens digit already used makes the second pick differ from the
                // first.
                tempList.Remove(numArr[i * typeArr[i]] / 10);
                numArr[i * typeArr[i] + 1] = tempList[UnityEngine.Random.Range(0, tempList.Count)] * 10 + num;

            }else if (m_currentLevel == 1) {
                typeArr[i] = 2;
                numArr[i * typeArr[i]] = UnityEngine.Random.Range(10, 100);
                int temp = UnityEngine.Random.Range(10, 100);
                // Draws again until the second number differs from the first.
                while(temp==numArr[i * typeArr[i]])
                {
                    temp = UnityEngine.Random.Range(10, 100);
                }
                numArr[i * typeArr[i] + 1] = temp;

            }else {
                typeArr[i] = 3;
                numArr[i * typeArr[i]] = UnityEngine.Random.Range(1, 10);
                numArr[i * typeArr[i] + 1] = UnityEngine.Random.Range(10, 50);
                numArr[i * typeArr[i] + 2] = UnityEngine.Random.Range(50, 100);

            }
        }
    }
    
    private void InitAllfont() {
        
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
    }

    /// <summary>
    /// Also resets m_duringAnimation, so every rebuild re-enables aiming and shooting.
    /// </summary>
    protected override void BuildSectionUI() {
        p_player.transform.position = new Vector3(-9f,-3.7f,0);
        m_duringAnimation = false;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");
        clickNum = 0;
        p_bomb = Vector3.zero;
        parentGo = new GameObject("Parent");
        cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
        cannonGo.transform.position = new Vector3(0,-5.46f,0);
        cannonGo.transform.parent = parentGo.transform;
        // Shows the aiming dots and enables the collider that mouse clicks are matched against in
        // MouseDown, while hiding that object's children.
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(true);
        cannonGo.transform.Find("Up/GameObject").GetComponent<BoxCollider2D>().enabled = true;

        foreach(Transform t in cannonGo.transform.Find("Up/GameObject"))
        {
            t.gameObject.SetActive(false);
        }

        
        numberLineGo = Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
        numberLineGo.transform.position = Vector3.zero;
        numberLineGo.transform.parent = parentGo.transform;

        // Only tick "0" carries a label in the prefab, so it is cloned under ticks 1..9 with texts
        // 10..90. Tick 10's own label is then set to 100.
        for (int i = 1; i <= 9; i++) {
            numberLineGo.transform.Find(i.ToString()).localScale = numberLineGo.transform.Find("0").localScale;
            var go = Instantiate(numberLineGo.transform.Find("0/Num").gameObject);
            go.name = "Num";
            go.transform.parent = numberLineGo.transform.Find(i.ToString());
            go.transform.localPosition = numberLineGo.transform.Find("0/Num").localPosition;
            go.transform.localScale = numberLineGo.transform.Find("0/Num").localScale;
            numberLineGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = (i * 10).ToString();
        }

        numberLineGo.transform.Find("10/Num").GetComponent<TextMesh>().text = (100).ToString();

        for (int i = 0; i <= 10; i++) {
            numberLineGo.transform.Find(i.ToString()).localScale = new Vector3(0.06f,1.2f,0f);
        }
        numberLineGo.transform.parent = parentGo.transform;

        numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
        // Shows the current number of the current test; clickNum selects the first, second or
        // third number.
        numGo.GetComponent<TextMesh>().text = numArr[m_currentTest * typeArr[m_currentTest]+clickNum].ToString();
        numGo.transform.position = new Vector3(0,3.25f,0);
        numGo.transform.parent = parentGo.transform;

        bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
        // The bomb starts half transparent as a landing preview and becomes opaque when fired.
        bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
        bombGo.transform.position = Vector3.zero;
        bombGo.transform.parent = parentGo.transform;

        // Shows the first five aiming dots before the player has aimed; iOSMove later decides each
        // dot's visibility from the bomb distance.
        for (int i = 0; i < 5; i++)
        {
            cannonGo.transform.Find("Up/FullLine/" + i.ToString()).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds a straight line from the barrel pivot through the pointer and intersects it with y =
    /// 0 using y = slope * x + b, so x = -b / slope. As an example, with the pivot at (0, -5) and
    /// the pointer at (2, 0), slope = 2.5, b = -5 and the bomb lands at x = 2.
    /// </summary>
    void iOSMove()
    {
   
        Vector3 mouseP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float mX = mouseP.x;
        float mY = mouseP.y;

        // Aiming only follows a held button while no animation is running, and only for pointer
        // heights strictly between -5 and 5.
        if(Input.GetMouseButton(0) && !m_duringAnimation && mY<5 && mY>-5)
        {
            ChangeiOSConfirmButton(true);
            Vector3 p1 = cannonGo.transform.Find("Up").transform.position;
            Vector3 p2 = new Vector3(mX, mY,0);
            float slope;
            if (mX != 0)
            {
                slope = (p1.y - p2.y) / (p1.x - p2.x);
            }
            else
            {
                slope = 0;
            }
            float b = p1.y - p1.x * slope;
            // A landing point beyond either end of the line is clamped to that end. The line is
            // then recomputed through the end point so the barrel angle matches the clamped
            // landing spot.
            if ((-b) / (slope) < -7.5f || (-b) / (slope) >7.5f)
            {
                if(slope<0)
                {
                    p2 = new Vector3(-7.5f, 0, 0);
                }
                else
                {
                    p2 = new Vector3(7.5f,0, 0);
                }
                slope = (p1.y - p2.y) / (p1.x - p2.x);
                b = p1.y - p1.x * slope;
            }
            p_bomb = new Vector3((-b) / (slope), 0,0);

            bombGo.transform.position = p_bomb;

            float tan;
            // Turns the slope into a barrel angle measured from vertical. In the example above,
            // atan(2.5) is about 68.2 degrees, so the barrel turns to about -21.8, leaning right.
            if (slope < 0)
            {
                //counter clock wise  
                tan = Mathf.Atan(slope)*180/ Mathf.PI + 90;
            }else if(slope > 0)
            {
                //clock wise
                tan = Mathf.Atan(slope)* 180 / Mathf.PI- 90;
            }else
            {
                tan = 0;
            }
            
            cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, tan);

            // Shows the 14 dots only while a dot's far edge stays closer to the pivot than the
            // bomb's near edge, so the dotted path stops just short of the bomb.
            for (int i = 0; i < 14; i++)
            {
                float fDistance = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/" + i.ToString()).position, p1)+cannonGo.transform.Find("Up/FullLine/" + i.ToString()).GetComponent<Renderer>().bounds.size.y/2;
                float bDistance = Vector3.Distance(bombGo.transform.position, p1)- bombGo.transform.GetComponent<Renderer>().bounds.size.y/2;
                if (fDistance < bDistance)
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
    /// On tablets, pointing at an object only records it and shows a confirm button. Pressing
    /// confirm fires the shot by sending the cannon's collider object to MouseDown, then hides the
    /// button.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString) {
        if (sender != p_iOSConfirmButton) {
            if (eventString == "enter") {
                if (m_confirmedResult) MouseExit(m_confirmedResult);
                MouseEnter(sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton(true);
            }
            if (eventString == "down") {
                m_confirmedResult = sender;
            }
        }
        if (sender == p_iOSConfirmButton && eventString == "down") {
            m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;
            MouseDown(m_confirmedResult);
            ChangeiOSConfirmButton(false);
        }
    }

    /// <summary>
    /// Input is dropped while an animation plays, before the base class sees it. Clicks on status
    /// bar children are left to the base class.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {

        if (m_duringAnimation) {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }
        
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {
            iOSMouseActions(sender, eventString);

        }else {
            if (eventString == "enter") {
                MouseEnter(sender);
                
            }
            else if (eventString == "down") {
                MouseDown(sender);
            }
            else {
                MouseExit(sender);
            }
        }
    }

    /// <summary>
    /// The cannon's collider object is a grandchild of cannonGo, under its "Up" child, so only that
    /// object starts a shot.
    /// </summary>
    private void MouseDown(GameObject sender) {
        if (sender.transform.parent.parent == cannonGo.transform)
        {
            StartCoroutine(StartAnimation());
        }
    }

    private void MouseExit(GameObject sender) {
    }

    private void MouseEnter(GameObject sender) {
    }

    List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Draws one line from a point 0.4 below the text down to the top of each block. The lines are
    /// removed 0.7 seconds later by DestroyLines. The vector canvas is switched to world space,
    /// with sorting order 2, once per drawing cycle; the draw flag tracks this and DestroyLines
    /// clears it.
    /// </summary>
    private void drawBundleLines(List<GameObject> array,GameObject go, int num) {

        for(int i=0;i< ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }

        // Clears the previous set so the later destroy call only affects lines drawn in this call.
        ListLines.Clear();

        for (int i = 0; i < num; i++) {
            linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y-0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(121f / 255, 165f / 255, 159f / 255,1));
            line.Draw();
            ListLines.Add(line);
        }
        if(GameObject.Find("VectorCanvas") && draw == false)
        {
            draw = true;
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
        }
      

        StartCoroutine(DestroyLines());
    }

    private bool draw = false;


    /// <summary>
    /// Also keeps m_duringAnimation set, so input stays ignored while the lines are shown.
    /// </summary>
    private IEnumerator DestroyLines() {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.7f);
        draw = false;
        VectorLine.Destroy(ListLines);
    }
    
    /// <summary>
    /// Plays a shot from start to finish. The barrel recoils for 0.5 seconds and the bomb flies to
    /// p_bomb. The number is then split into tens and ones, and blocks are laid along the line at
    /// 0.15 world units per unit, so 100 units fill the 15-unit line. A marker is placed, the hit
    /// is checked, and the next step is chosen.
    /// </summary>
    private IEnumerator StartAnimation() {
        m_duringAnimation = true;

        bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
        bombGo.SetActive(false);
        cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);

        bombGo.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1f);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        bombGo.SetActive(true);
        iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        List<GameObject> squareList = new List<GameObject>();
        float distance = 0f;
        // The number is read back from the text on screen, so it always matches what the player
        // saw.
        int num = int.Parse(numGo.transform.GetComponent<TextMesh>().text);
        distance = 0.15f;
        GameObject textGo = Instantiate(numGo);
        // For two-digit numbers, the tens digit is copied and moved above the middle of its
        // blocks. For 47, that is x = -7.5 + 4 * 10 * 0.15 * 0.5 = -4.5, the centre of the span
        // from -7.5 to -1.5. Four blocks, each 1.5 wide, are centred at -6.75, -5.25, -3.75 and
        // -2.25.
        if (num >= 10)
        {
            textGo.GetComponent<TextMesh>().color = new Vector4(100f / 255, 200f / 255, 1f, 1f);
            textGo.transform.parent = parentGo.transform;
            textGo.transform.position = numGo.transform.position;
            textGo.GetComponent<TextMesh>().text = (num / 10).ToString() + "  ";
            // A gray copy stays on the original number, marking its tens digit as used. It is also
            // cloned later to make the text for the ones digit.
            GameObject tens_Go = Instantiate(textGo);
            tens_Go.transform.parent = numGo.transform;
            tens_Go.transform.position = textGo.transform.position;
            tens_Go.GetComponent<TextMesh>().color = Color.gray;
            iTween.MoveTo(textGo, iTween.Hash("y", textGo.transform.position.y-1, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            GameObject chineseGo = Instantiate(tens_Go);
            chineseGo.GetComponent<TextMesh>().color = new Vector4(100f / 255, 200f / 255, 1f, 1f);
            chineseGo.transform.parent = textGo.transform;
            chineseGo.GetComponent<TextMesh>().characterSize = 0.08f;
            chineseGo.GetComponent<TextMesh>().text = "十位";
            chineseGo.transform.localPosition = new Vector3(1.2f,0,0);
            // Moves the tens text above the middle of the span covered by its tens blocks.
            iTween.MoveTo(textGo, iTween.Hash("x", -7.5f + (num / 10) * 10 * distance*0.5f, "y", 2, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            
            for (int i = 0; i < (num / 10); i++) {
                GameObject go = Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                go.transform.localScale = new Vector3(distance * 10f / go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1f, 1f);
                go.transform.position = new Vector3(-7.5f + (i + 0.5f) * distance * 10f, numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2f, 0);
                squareList.Add(go);
            }
            drawBundleLines(squareList,textGo, squareList.Count);
            yield return new WaitForSeconds(0.8f);
            Destroy(textGo);
            // The next object is built from the tens copy, so the ones text starts from its style
            // before its text is replaced.
            textGo = Instantiate(tens_Go);
        }

        textGo.transform.position = numGo.transform.position;

        
        textGo.GetComponent<TextMesh>().color = new Vector4(100f / 255, 200f / 255, 1f, 1f);
        textGo.transform.parent = parentGo.transform;
        textGo.GetComponent<TextMesh>().text = "  " + (num % 10).ToString();
        if (num >= 10)
        {
            GameObject chineseGo = Instantiate(textGo);
            chineseGo.GetComponent<TextMesh>().color = new Vector4(100f / 255, 200f / 255, 1f, 1f);
            chineseGo.transform.parent = textGo.transform;
            chineseGo.GetComponent<TextMesh>().characterSize = 0.08f;
            chineseGo.GetComponent<TextMesh>().text = "个位";
            chineseGo.transform.localPosition = new Vector3(1.5f, 0, 0);
        }

        numGo.GetComponent<TextMesh>().color = Color.gray;
        
            // A ones digit of 0 just fades out. Otherwise the text moves above the middle of the
            // unit span. For 47 that span runs from -1.5 to -0.45, so the text goes to about
            // -0.975, and seven blocks 0.15 wide are laid over units 40 to 46.
            if ((num % 10) == 0) {
                iTween.MoveTo(textGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 0.5f));
                iTween.ColorTo(textGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
            } else {
                iTween.MoveTo(textGo, iTween.Hash("x", (-7.5f + (num / 10) * 10 * distance + (-7.5f + (num) * distance)) / 2, "y", 2, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                
                List<GameObject> squareList1 = new List<GameObject>();
                for (int i = (num / 10) * 10; i < (num); i++) {
                    GameObject go = Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
                    go.transform.localScale = new Vector3(distance / go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1f, 1f);
                    go.transform.position = new Vector3(-7.5f + (i + 0.5f) * distance, numberLineGo.transform.position.y + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y / 2f, 0);
                    // The side marks are widened and set on each unit block's left and right
                    // edges.
                    go.transform.Find("Left").localScale = new Vector3(10, 1, 1);
                    go.transform.Find("Right").localScale = new Vector3(10, 1, 1);
                    go.transform.Find("Left").position = new Vector3(go.transform.position.x - go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0);
                    go.transform.Find("Right").position = new Vector3(go.transform.position.x + go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x / 2f, go.transform.Find("Left").position.y, 0);
                    squareList1.Add(go);
                }
                // The bomb drops to sorting order 2 while the connecting lines are shown and
                // returns to 5 afterwards.
                bombGo.GetComponent<SpriteRenderer>().sortingOrder = 2;
                drawBundleLines(squareList1, textGo,squareList1.Count);
                yield return new WaitForSeconds(0.8f);
                Destroy(textGo);
                foreach (GameObject go in squareList1) {
                    Destroy(go);
                }
                bombGo.GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
        

        foreach (GameObject go in squareList) {
            Destroy(go);
        }
        
        numBorderGo = Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
        // The marker goes where the number sits on the line: x = -7.5 + 0.15 * num. For 47 that is
        // -0.45.
        numBorderGo.transform.position = new Vector3(-7.5f + distance * num,numberLineGo.transform.position.y,1);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = num.ToString();
        // The line is stretched by clickNum + 2. It is then shifted down by half its height times
        // (clickNum + 1), which keeps its top edge in place, so each later number's marker hangs
        // lower. The box is then placed under the line's bottom.
        numBorderGo.transform.Find("Line").position = new Vector3(numBorderGo.transform.Find("Line").position.x, numBorderGo.transform.Find("Line").position.y- numBorderGo.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.y/2 * (clickNum+2-1), 0);
        numBorderGo.transform.Find("Line").localScale = new Vector3(1, clickNum + 2, 0);
        numBorderGo.transform.Find("Box").position = new Vector3(numBorderGo.transform.Find("Box").position.x, numBorderGo.transform.Find("Line").position.y- numBorderGo.transform.Find("Box").GetComponent<Renderer>().bounds.size.y/2- numBorderGo.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.y/2, 0);
        numBorderGo.transform.Find("Num").position = numBorderGo.transform.Find("Box").position;
        borderList.Add(numBorderGo);
        numGo.SetActive(false);
        // Counts as a hit when the number's x lies between the bomb's left edge and its right edge
        // minus 0.09 times the bomb's x scale.
        if (-7.5f + num * distance <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2- 0.09f* bombGo.transform.localScale.x)
        {
            if (-7.5f + num * distance >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2)
            {
                m_currentTestIsCorrect = true;
            }else
            {
                m_currentTestIsCorrect = false;
            }
        }
        else
        {
            m_currentTestIsCorrect = false;
        }
        


        if (m_currentTestIsCorrect)
        {
            // temp keeps the increased count, because BuildSectionUI below resets clickNum to 0.
            clickNum++;
            int temp = clickNum;
            bombGo.transform.Find("Explode").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            bombGo.transform.Find("Explode").gameObject.SetActive(false);
            bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
            bombGo.transform.localScale = Vector3.one;
            
            
            iTween.ScaleTo(bombGo, iTween.Hash("x", 2f, "y", 2f, "easeType", "Linear", "time", 0.5f));
            iTween.ColorTo(bombGo, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            bombGo.SetActive(false);
            // While the test still has numbers left, the scene is rebuilt and the stored markers
            // are reattached. The next number is then shown, and aiming becomes possible again
            // because BuildSectionUI cleared m_duringAnimation.
            if (clickNum < typeArr[m_currentTest]) {

                foreach(GameObject gg in borderList)
                {
                    gg.transform.parent = null;
                }
                Destroy(parentGo);
                BuildSectionUI();
                foreach(GameObject gg in borderList)
                {
                    gg.transform.parent = parentGo.transform;
                }
                
                clickNum = temp;
                numGo.GetComponent<TextMesh>().text = numArr[m_currentTest * typeArr[m_currentTest]+clickNum].ToString();
            }else
            {
                yield return new WaitForSeconds(1f);
                Finish();
            }
        }else
        {
            
            // On a miss, the bomb falls onto a ground object and the test ends 1.5 seconds later.
            groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
            groundGo.transform.parent = parentGo.transform;
            iTween.MoveTo(bombGo, iTween.Hash("y", groundGo.transform.position.y+ bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(1f);
            Finish();
        }
    }

    /// <summary>
    /// Returns pointNum points along a downward parabola between two ticks, which are looked up by
    /// the text of their x values. The arc height is addNum + 1, and 1.1 is subtracted from it. For
    /// addNum = 0, the arc spans tick "0" to the tick named after the test's first number: its ends
    /// sit at y = -1.1 and its middle at y = -0.1.
    /// </summary>
    private List<Vector3> GetPointOfLine(float addNum, int pointNum) {
        List<Vector3> points = new List<Vector3>();
        float startX;
        if (addNum == 0) {
            startX = 0;
        } else {
            startX = numArr[m_currentTest] + (addNum - 1) * 10;
        }
        float endX = numArr[m_currentTest] + addNum * 10;
        startX = numberLineGo.transform.Find(startX.ToString()).position.x;
        endX = numberLineGo.transform.Find(endX.ToString()).position.x;
        float height = 1f * addNum + 1f;
        float width = endX - startX;
        float factor = height / Mathf.Pow(width / 2, 2);
        for (int i = 0; i < pointNum; i++) {
            Vector3 point = new Vector3(startX + width / pointNum * i, 0, 0);
            point = new Vector3(point.x, -factor * Mathf.Pow(point.x - (startX + endX) / 2, 2) + height - 1.1f, 0);
            points.Add(point);
        }
        return points;
    }

    /// <summary>
    /// A correct test moves the player to the right beacon and advances the progress fraction, for
    /// example 3 / 7 after the third test. A miss leaves the player at the left beacon and takes
    /// the failure path.
    /// </summary>
    private void Finish() {
        if (m_currentTestIsCorrect)
        {
            p_player.transform.position = p_beaconRight.transform.position;
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }else
        {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;

            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

        }
    }

    /// <summary>
    /// Waits one second before reporting that the test is over.
    /// </summary>
    private IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Discards the whole scene and the old markers, then rebuilds from the first number of
    /// m_currentTest.
    /// </summary>
    protected override void NewTest() {
        Destroy(parentGo);
        borderList = new List<GameObject>();
        BuildSectionUI();
    }

    /// <summary>
    /// Ignored during an animation. Otherwise it clears the tablet selection, hides the confirm
    /// button and restarts the current test from its first number.
    /// </summary>
    private void RedoCurrentTest() {
        if (m_duringAnimation) {
            return;
        }
        if (m_confirmedResult) MouseExit(m_confirmedResult);
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void InitBarrier()
    {
       
    }

}
