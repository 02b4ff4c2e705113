/*
 * Runs a triangle-picking exercise. At Start it pre-generates, for each of five tests, four
 * triangles of which one matches the level's target type, then shows them as four buttons under a
 * question. Each triangle is drawn from three copies of one line sprite: a scaled base plus two
 * sides rotated about the base's ends to meet an apex. Picking a button runs a coroutine that
 * moves the chosen triangle aside, lays its three sides on a ruler to compare lengths, and reports
 * success or failure through the base section class. Everything built for a test hangs under one
 * parent object, so NewTest rebuilds a test by destroying that object and calling BuildSectionUI
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialTriangleManager : SectionManager {
    private GameObject parentGo;
    private GameObject questionGo;
    private GameObject downDownGo;
    private GameObject selectButtonGo;
    /// <summary>
    /// Triangle kinds used both as answer categories and to pick side labels and right-angle marks
    /// in CreateTriangleLineOfName; values start at 1.
    /// </summary>
    private enum triangleType{
        等腰三角形=1,等腰直角三角形,等边三角形,直角三角形,其他三角形
    }
    /// <summary>
    /// Per test, the apex of each of the four triangles as an offset from its button's position;
    /// the base is centred one unit above the button, so y - 1 is the triangle's height.
    /// </summary>
    private List<Vector3[]> localPointList;
    /// <summary>
    /// Per test, the slot (0 to 3) holding the correct triangle; StartAnimation compares it with
    /// the picked button's name.
    /// </summary>
    private int[] correctNumArr;
    /// <summary>
    /// Per test, the x scale of each triangle's base line; the code treats width * scale as the
    /// base length, where width is the prefab Line's size.
    /// </summary>
    private List<float []> downScaleXList;
    /// <summary>
    /// Per test, the kind of each slot, which decides its side labels and right-angle mark.
    /// </summary>
    private List<triangleType []> triangleTypeList;

    /// <summary>
    /// Index of the test being shown; it only advances in Finish after a correct answer.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Number of tests; it sizes correctNumArr and the generated lists and is the denominator of
    /// the progress value.
    /// </summary>
    private int m_maxTest = 5;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a pick starts and cleared only by BuildSectionUI, so input and redo requests are
    /// ignored from a pick until the next test is built.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    /// <summary>
    /// Button currently highlighted; on tablets a release only counts as a pick when it lands on
    /// this same button.
    /// </summary>
    private GameObject m_obj;
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;

    /// <summary>
    /// LoadAssetBundle must run before InitGameVariables, which measures the prefab's Line, and the
    /// data must exist before BuildSectionUI reads the entry for test 0.
    /// </summary>
    void Start() {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI ();
        
    }

    void Update() {
    }
    // implement parent class's abstract methods
    protected override void LoadAssetBundle() {
        // Every later Find into the prefab (Line, Button, Question, Ruler and the rest) depends on
        // this load.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
    }
    /// <summary>
    /// Generates all five tests up front, so a redo or rebuild shows the same triangles. For each
    /// test one random slot gets the level's target: level 0 an apex centred over the base
    /// (isosceles), level 1 an apex above the base's left end at a height equal to the base
    /// (isosceles right), any other level an apex at base * sqrt(3) / 2 (equilateral).
    /// </summary>
    protected override void InitGameVariables() {
        m_currentLevel = GameController.Instance.currentLevel;
        correctNumArr = new int[m_maxTest];
        downScaleXList = new List<float[]>();
        localPointList = new List<Vector3[]>();
        triangleTypeList = new List<triangleType[]>();
        for (int i = 0; i < m_maxTest; i++) {
            // Integer Random.Range excludes the maximum, so the correct slot is 0 to 3.
            correctNumArr[i] = Random.Range(0, 4);
            Vector3[] arr = new Vector3[4];
            float[] scaleArr = new float[4];
            triangleType[] typeArr = new triangleType[4];
            List<Vector3> list = new List<Vector3>();
            List<triangleType> list_type = new List<triangleType>();
            int q = 0;
            for (int j = 0; j < 4; j++) {
                scaleArr[j] = Random.Range(1.0f, 2.2f);
                // Distractor apexes sit 0.3 to 1.5 units left or right of centre, never directly
                // above the base's midpoint.
                int num = Random.Range(0, 2);
                float x = 0;
                if (num == 0) {
                    x = Random.Range(-1.5f, -0.3f);
                }
                else
                    x = Random.Range(0.3f, 1.5f);
                float y = Random.Range(2f, 3.2f);
                float width = Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x;
                if (j != correctNumArr[i]) {
                    // At level 1 a distractor's apex height (y - 1) is kept at least 0.5 away from
                    // the base length, the height that the level 1 target uses.
                    while (m_currentLevel == 1 && Mathf.Abs(y - width * scaleArr[j] - 1) < 0.5f)
                        y = Random.Range(2f, 3.2f);
                    arr[j] = new Vector3(x, y, 0);

                    // Level 1 builds a pool of three distractor kinds, one per wrong slot in the
                    // order they come: an isosceles apex at x = 0, a right-angle apex above the
                    // base's left end, and a free apex; q counts how many have been added.
                    if (m_currentLevel == 1) {
                        if (q == 0) {
                            list.Add(new Vector3(0, y));
                            list_type.Add(triangleType.等腰三角形);
                        }
                        if (q == 1)
                        {
                           
                            list.Add(new Vector3(-width * scaleArr[j] / 2, width * (scaleArr[j]-0.7f) + 1));
                            list_type.Add(triangleType.直角三角形);
                        }
                        if (q == 2) {
                            list.Add(new Vector3(x, y));
                            list_type.Add(triangleType.其他三角形);
                        }
                        q++;
                        
                        // After the third wrong slot the pool is dealt back out at random, so each
                        // kind lands in a random wrong slot; ran picks an apex and its type
                        // together, and since list_type holds three different types, Remove drops
                        // exactly the entry at ran.
                        if (q == 3) {
                            for (int k = 0; k < 4; k++) {
                                if (k != correctNumArr[i]) {
                                    int ran = Random.Range(0, list.Count);
                                    arr[k] = list[ran];
                                    list.Remove(arr[k]);
                                    typeArr[k] = list_type[ran];
                                    list_type.Remove(typeArr[k]);
                                    // The right-angle apex is recomputed with this slot's own
                                    // scale, since the pooled point used the scale of the slot
                                    // where it was made; its height is the base length less width
                                    // times 0.3 to 0.6, so the triangle is right-angled at the
                                    // left end but its legs differ.
                                    if (typeArr[k] == triangleType.直角三角形) {
                                        arr[k] = new Vector3(-width * scaleArr[k] / 2, width * (scaleArr[k] - Random.Range(0.3f,0.6f)) + 1);
                                    }
                                    else if (typeArr[k] == triangleType.等腰三角形) {
                                        float yy = arr[k].y;
                                        // Rerolls while the height is within 0.3 of half the base:
                                        // a height equal to half the base gives a 90 degree apex,
                                        // which would make it an isosceles right triangle, the
                                        // level 1 answer. Example: with base 2, heights 0.7 to 1.3
                                        // are rejected.
                                        while (Mathf.Abs(yy - 1 - width * scaleArr[k] / 2) <= 0.3f)
                                            yy = Random.Range(2f, 3.2f);
                                        arr[k] = new Vector3(0, yy);
                                    }
                                }
                            }
                        }
                    }
                    else {
                        // At levels other than 1, distractors keep their random apex and are all
                        // 其他三角形.
                        typeArr[j] = triangleType.其他三角形;
                    }
                    
                }
                else {
                    if (m_currentLevel == 0) {
                        arr[j] = new Vector3(0, y, 0);
                        typeArr[j] = triangleType.等腰三角形;
                    }
                    else if (m_currentLevel == 1)
                    {
                        // Example: base 2 gives apex (-1, 3), straight above the left end at
                        // height 2, equal to the base.
                        arr[j] = new Vector3(-width * scaleArr[j] / 2, width * scaleArr[j] + 1, 0);
                        typeArr[j] = triangleType.等腰直角三角形;
                    }
                    else
                    {
                        // Example: base 2 gives apex y = 2 * 0.866 + 1, about 2.73, a height of
                        // about 1.73.
                        arr[j] = new Vector3(0, width * scaleArr[j] / 2*  Mathf.Sqrt(3) + 1,0);
                        typeArr[j] = triangleType.等边三角形;
                    }
                }
                
            }
            downScaleXList.Add(scaleArr);
            localPointList.Add(arr);
            triangleTypeList.Add(typeArr);
        }

    }

    void InitAllfont() {
    }
    void InitiOSConfirmButton(Vector3 pos,Vector3 scale) {
    }
    /// <summary>
    /// Builds the screen for the current test from the pre-generated data; it also clears
    /// m_duringAnimation, which reopens input after a pick.
    /// </summary>
    protected override void BuildSectionUI() {
        // other UI
        p_player.transform.position = new Vector3(-9, -3.8f, 0);
        m_duringAnimation = false;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg");
        // Every object for this test is parented under this root so NewTest can remove them all
        // with one Destroy.
        parentGo = new GameObject("Parent");

        m_obj = null;

        //question
        questionGo = GameObject.Instantiate(Section_Prefab.transform.Find("Question").gameObject);
        questionGo.transform.parent = parentGo.transform;
        questionGo.transform.position = new Vector3(-1.71f, 4.36f, 0);
        if (m_currentLevel == 0)
            questionGo.transform.Find("Text").GetComponent<TextMesh>().text = "找出等腰三角形";
        else if (m_currentLevel == 1)
            questionGo.transform.Find("Text").GetComponent<TextMesh>().text = "找出等腰直角三角形";
        else
            questionGo.transform.Find("Text").GetComponent<TextMesh>().text = "找出等边三角形";
        //down
        downDownGo = GameObject.Instantiate(Section_Prefab.transform.Find("Down").gameObject);
        downDownGo.transform.parent = parentGo.transform;
        downDownGo.transform.position = Vector3.zero;
        selectButtonGo = new GameObject("SelectButton");
        selectButtonGo.transform.parent = parentGo.transform;
        // Spreads four buttons across a 16-unit span with five equal gaps. Example: button width 2
        // gives gaps of 1.6 and centres at -5.4, -1.8, 1.8 and 5.4.
        float between = (16 - Section_Prefab.transform.Find("Button").GetComponent<Renderer>().bounds.size.x * 4) / 5;
        Vector3[] arr = localPointList[m_currentTest];
        float[] scaleXArr = downScaleXList[m_currentTest];
        triangleType[] typeArr = triangleTypeList[m_currentTest];
        
        for (int i = 0; i < 4; i++) {
            Debug.Log(typeArr[i] + " || " + i);


            GameObject go1 = GameObject.Instantiate(Section_Prefab.transform.Find("Button").gameObject);
            // The name is the slot index that StartAnimation compares with correctNumArr.
            go1.name = i.ToString();
            go1.transform.parent = selectButtonGo.transform;
            go1.transform.position = new Vector3(-8+(i + 1) * between + (0.5f+i)* go1.GetComponent<Renderer>().bounds.size.x, downDownGo.transform.Find("SelectBg").position.y,0);

            GameObject sortGo = GameObject.Instantiate(Section_Prefab.transform.Find("Sort/"+(i+1)).gameObject);
            // Renamed so the mouse handlers and StartAnimation can find it as Sort; sorting order
            // 5 keeps it below the dropped side lines, which use 6.
            sortGo.name = "Sort";
            sortGo.transform.parent = go1.transform;
            sortGo.transform.localPosition = Vector3.zero;
            sortGo.GetComponent<SpriteRenderer>().sortingOrder = 5;
            
            // The apex is the button position plus the stored offset and the base centre is one
            // unit above the button; the next position assignment puts the triangle root where it
            // already is.
            GameObject triangelGo = CreateTriangleGo(scaleXArr[i], new Vector3(go1.transform.position.x + arr[i].x,go1.transform.position.y+arr[i].y), new Vector3(go1.transform.position.x,go1.transform.position.y + 1));
            triangelGo.transform.parent = go1.transform;
            triangelGo.transform.position =new Vector3(go1.transform.position.x, go1.transform.position.y+1);
            CreateTriangleLineOfName(triangelGo, typeArr[i]);
        }
    }

    /// <summary>
    /// Labels the Left, Down and Right lines a, b, c using clones of the question's text, then
    /// rewrites the letters so equal sides share one, and adds a RightAngle mark at the base's left
    /// end for both right-triangle kinds; 其他三角形 keeps a, b, c. It needs questionGo and the named
    /// lines from CreateTriangleGo to exist.
    /// </summary>
    private void CreateTriangleLineOfName(GameObject p_go,triangleType currentType) {
        GameObject textLeftGo = GameObject.Instantiate(questionGo.transform.Find("Text").gameObject);
        textLeftGo.GetComponent<TextMesh>().text = "a";
        textLeftGo.name = "Text_Left";
        textLeftGo.transform.parent = p_go.transform;
        textLeftGo.transform.position =new Vector3(p_go.transform.Find("Left").position.x -0.5f , p_go.transform.Find("Left").position.y);

        GameObject textDownGo = GameObject.Instantiate(questionGo.transform.Find("Text").gameObject);
        textDownGo.GetComponent<TextMesh>().text = "b";
        textDownGo.name = "Text_Down";
        textDownGo.transform.parent = p_go.transform;
        textDownGo.transform.position = new Vector3(p_go.transform.Find("Down").position.x, p_go.transform.Find("Down").position.y - 0.3f);
        
        GameObject textRightGo = GameObject.Instantiate(questionGo.transform.Find("Text").gameObject);
        textRightGo.GetComponent<TextMesh>().text = "c";
        textRightGo.name = "Text_Right";
        textRightGo.transform.parent = p_go.transform;
        textRightGo.transform.position = new Vector3(p_go.transform.Find("Right").position.x + 0.5f, p_go.transform.Find("Right").position.y);

        if (currentType == triangleType.等腰三角形) {
            textLeftGo.GetComponent<TextMesh>().text = "a";
            textDownGo.GetComponent<TextMesh>().text = "b";
            textRightGo.GetComponent<TextMesh>().text = "a";
        }
        else if (currentType == triangleType.等腰直角三角形) {
            textLeftGo.GetComponent<TextMesh>().text = "a";
            textDownGo.GetComponent<TextMesh>().text = "a";
            textRightGo.GetComponent<TextMesh>().text = "b";
            GameObject rightAngleGo = GameObject.Instantiate(Section_Prefab.transform.Find("RightAngle").gameObject);
            rightAngleGo.transform.parent = p_go.transform;
            rightAngleGo.transform.position = new Vector3(p_go.transform.Find("Down").position.x -p_go.transform.Find("Down").GetComponent<Renderer>().bounds.size.x/2,p_go.transform.Find("Down").position.y);
        }
        else if (currentType == triangleType.直角三角形) {
            GameObject rightAngleGo = GameObject.Instantiate(Section_Prefab.transform.Find("RightAngle").gameObject);
            rightAngleGo.transform.parent = p_go.transform;
            rightAngleGo.transform.position = new Vector3(p_go.transform.Find("Down").position.x - p_go.transform.Find("Down").GetComponent<Renderer>().bounds.size.x / 2, p_go.transform.Find("Down").position.y);
        }
        else if (currentType == triangleType.等边三角形) {
            textLeftGo.GetComponent<TextMesh>().text = "a";
            textDownGo.GetComponent<TextMesh>().text = "a";
            textRightGo.GetComponent<TextMesh>().text = "a";
        }
    }


    /// <summary>
    /// Draws a triangle from three clones of the Line sprite: the base centred at o_Pos with x
    /// scale scale_x, and two sides from the base's ends to up_point. Returns a root named Triangle
    /// at the base centre, holding children Down, Left and Right.
    /// </summary>
    private GameObject CreateTriangleGo(float scale_x, Vector3 up_point,Vector3 o_Pos) {

        GameObject downGo = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        downGo.name = "Down";
        downGo.transform.localScale = new Vector3(scale_x, downGo.transform.localScale.y);
        downGo.transform.position = o_Pos;

        GameObject triangleGo = new GameObject("Triangle");
        triangleGo.transform.position = downGo.transform.position;

        downGo.transform.parent = triangleGo.transform;

        Vector3 left_point = new Vector3(downGo.transform.position.x - downGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, downGo.transform.position.y);
        Vector3 right_point = new Vector3(downGo.transform.position.x + downGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, downGo.transform.position.y);



        GameObject leftGo = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        leftGo.name = "Left";
        // Stretches the line by the ratio of the needed length to the unstretched sprite width.
        leftGo.transform.localScale = new Vector3((Vector3.Distance(up_point,left_point))/leftGo.GetComponent<Renderer>().bounds.size.x, leftGo.transform.localScale.y);

        // Temporary pivot at the base's left end, a quarter of the base's thickness lower; the
        // line is placed with its own left end on the pivot, so rotating the pivot swings the line
        // about that end.
        GameObject leftPivotGo = new GameObject("need");
        leftPivotGo.transform.position = new Vector3(left_point.x, left_point.y - (downGo.GetComponent<Renderer>().bounds.size.y) / 4);
        leftGo.transform.parent = leftPivotGo.transform;
        leftGo.transform.position = new Vector3(leftPivotGo.transform.position.x + leftGo.GetComponent<Renderer>().bounds.size.x / 2, leftPivotGo.transform.position.y);

        // Angle in degrees from the endpoint to the apex. Atan gives -90 to 90, so a negative
        // result (apex to the left) gets 180 added. A vertical side divides by zero, the float
        // result is infinite and Atan returns 90, which is how the level 1 apex straight above the
        // left end is drawn.
        float leftAngle = Mathf.Atan((up_point.y - left_point.y) / (up_point.x - left_point.x)) / Mathf.PI * 180;
        if (leftAngle < 0) leftAngle += 180;
        leftPivotGo.transform.eulerAngles = new Vector3(0, 0, leftAngle);

        // Reparenting before Destroy keeps the line from being destroyed together with its pivot.
        leftGo.transform.parent = triangleGo.transform;
        Destroy(leftPivotGo);


        GameObject rightGo = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
        rightGo.name = "Right";
        rightGo.transform.localScale = new Vector3(Vector3.Distance(up_point, right_point) / rightGo.GetComponent<Renderer>().bounds.size.x, rightGo.transform.localScale.y);
        GameObject rightPivotGo = new GameObject("need");
        rightPivotGo.transform.position = new Vector3(right_point.x, right_point.y - (downGo.GetComponent<Renderer>().bounds.size.y) / 4);
        rightGo.transform.parent = rightPivotGo.transform;
        rightGo.transform.position = new Vector3(rightPivotGo.transform.position.x + rightGo.GetComponent<Renderer>().bounds.size.x / 2, rightPivotGo.transform.position.y);

        // Example: an apex 1 left and 2 up from the right end gives atan(-2) = -63.4, corrected to
        // 116.6 degrees, pointing up and left.
        float rightAngle = Mathf.Atan((up_point.y - right_point.y) / (up_point.x - right_point.x)) / Mathf.PI * 180;
        if (rightAngle < 0) rightAngle += 180;
        rightPivotGo.transform.eulerAngles = new Vector3(0, 0, rightAngle);

        rightGo.transform.parent = triangleGo.transform;
        Destroy(rightPivotGo);

        return triangleGo;
    }
    // mouse events
    void iOSMouseActions(GameObject sender, string eventString) {
        if (eventString == "down") {
            MouseEnter(sender);
        }
        if (eventString == "up") {
            if (m_obj == sender) {
                MouseDown(sender);
            }
        }
        if (eventString == "exit") {
            if (m_obj == sender) {
                MouseExit(sender);

            }
        }
    }
    /// <summary>
    /// Order matters: nothing is handled during an animation, the base class sees the event next,
    /// and only then can p_blocked stop the rest; status bar events go no further than the redo
    /// check.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {
        if (m_duringAnimation) return;

        base.MouseActions(sender, eventString);;

        if (p_blocked) return;

        if (sender == p_redo && eventString == "down") { 
            RedoCurrentTest(); 
        }
        // handle status bar hovering & clicking
        if (sender.transform.parent == p_statusBar.transform) { return; }

        // other game button actions
        if (ResourceManager.Instance.isTablet)
            iOSMouseActions(sender, eventString);
        else {
            if (eventString == "enter") {
                MouseEnter(sender);
            }
            if (eventString == "down") {
                MouseDown(sender);
                
            }
            if (eventString == "exit") {
                MouseExit(sender);
                
            }
        }
    }

    private void MouseDown(GameObject sender) {
        StartCoroutine(StartAnimation(sender));
    }
    private void MouseExit(GameObject sender) {
        m_obj = null;
        sender.transform.Find("Enter").gameObject.SetActive(false);
        sender.transform.Find("Sort").GetComponent<SpriteRenderer>().color = Color.white;
    }
    /// <summary>
    /// m_obj records the highlighted button; the Enter child and the dark badge mark the highlight
    /// until MouseExit.
    /// </summary>
    private void MouseEnter(GameObject sender) {
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
        sender.transform.Find("Sort").GetComponent<SpriteRenderer>().color = Color.black;
    }
    /// <summary>
    /// Plays the check for a picked button, then reports through Finish. It blocks input and
    /// disables every button collider first; neither is undone here, since the next BuildSectionUI
    /// rebuilds the buttons. Each wait is a little longer than its 0.8 second tween, so positions
    /// read afterwards are final.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender) {
        m_duringAnimation = true;
        foreach (Transform child in selectButtonGo.transform) {
            child.GetComponent<BoxCollider2D>().enabled = false;
        }
        questionGo.transform.Find("Answer/Text").gameObject.SetActive(false);
        iTween.MoveTo(sender.transform.Find("Sort").gameObject, iTween.Hash("position", questionGo.transform.Find("Answer").position, "time", 0.8f, "easeType", "Linear"));
        iTween.MoveTo(sender.transform.Find("Triangle").gameObject, iTween.Hash("x", -4, "y", 0,"time",0.8f, "easeType", "Linear"));
        yield return new WaitForSeconds(1);
        GameObject rulerGo = GameObject.Instantiate(Section_Prefab.transform.Find("Ruler").gameObject);
        rulerGo.transform.parent = parentGo.transform;
        rulerGo.transform.position = new Vector3(4, -0.3f);
        string[] nameArr = {"Left","Down","Right" };
        GameObject triangleGo = sender.transform.Find("Triangle").gameObject;

        GameObject leftGo=null;
        List<GameObject> lineList = new List<GameObject>();
        List<GameObject> textList = new List<GameObject>();
        for (int i = 0; i < 3; i++) {
            GameObject go = GameObject.Instantiate(triangleGo.transform.Find(nameArr[i]).gameObject);
            go.transform.position = triangleGo.transform.Find(nameArr[i]).position;
            go.transform.parent = parentGo.transform;
            lineList.Add(go);
            // The originals fade to half alpha while their clones are laid on the ruler.
            triangleGo.transform.Find(nameArr[i]).GetComponent<SpriteRenderer>().color = new Vector4(173.0f / 255, 185.0f / 255, 251.0f / 255, 0.5f);
            GameObject go1 = GameObject.Instantiate(triangleGo.transform.Find(("Text_" + nameArr[i])).gameObject);
            go1.transform.position = triangleGo.transform.Find(("Text_" + nameArr[i])).position;
            go1.transform.parent = parentGo.transform;
            triangleGo.transform.Find(("Text_" + nameArr[i])).GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
            textList.Add(go1);

            // Rotation is cleared while measuring because renderer bounds are axis-aligned and a
            // tilted line would report a wrong width; it is restored so the tween can turn it
            // flat. Lines start 0.3 inside the ruler's left edge, each 0.5 higher than the last,
            // with the label 0.3 past the line's right end.
            Vector3 eul = go.transform.eulerAngles;
            go.transform.eulerAngles = Vector3.zero;
            iTween.MoveTo(go, iTween.Hash("x", rulerGo.transform.position.x - rulerGo.GetComponent<Renderer>().bounds.size.x /2+0.3f+ go.GetComponent<Renderer>().bounds.size.x/2, "y", rulerGo.transform.position.y+ rulerGo.GetComponent<Renderer>().bounds.size.y/ 2+0.2f + 0.5f*i, "time", 0.8f, "easeType", "Linear"));
            iTween.MoveTo(go1, iTween.Hash("x", rulerGo.transform.position.x - rulerGo.GetComponent<Renderer>().bounds.size.x / 2+0.3f + go.GetComponent<Renderer>().bounds.size.x+0.3f , "y", rulerGo.transform.position.y + rulerGo.GetComponent<Renderer>().bounds.size.y / 2+0.2f + 0.5f*i, "time", 0.8f, "easeType", "Linear"));
            go.transform.eulerAngles = eul;
            iTween.RotateTo(go, iTween.Hash("z", 0, "time", 0.8f, "easeType", "Linear"));

            // Sides move one after another; leftGo keeps the Left clone for placing the full line.
            yield return new WaitForSeconds(0.9f);
            if (i == 0)
                leftGo = go;
            
        }

        // The full-length line starts where the Left clone ends; its y comes from the prefab.
        GameObject fullLine = GameObject.Instantiate(Section_Prefab.transform.Find("FullLine").gameObject);
        fullLine.transform.parent = parentGo.transform;
        fullLine.GetComponent<SpriteRenderer>().color = new Vector4(96.0f / 255, 175.0f / 255, 255.0f / 255, 1.0f);
        fullLine.transform.position = new Vector3(leftGo.transform.position.x + leftGo.GetComponent<Renderer>().bounds.size.x / 2 + fullLine.GetComponent<Renderer>().bounds.size.x / 2,fullLine.transform.position.y);
        yield return new WaitForSeconds(1);
        fullLine.SetActive(false);
        rulerGo.SetActive(false);
       
        // The button's name is its slot index, so this compares it with the test's correct slot.
        if (sender.name == correctNumArr[m_currentTest].ToString()) {
            m_currentTestIsCorrect = true;
            // Level 1 also places an AngleAppliance against the base's left corner for 0.8 seconds
            // before finishing.
            if (m_currentLevel != 1) {
                Finish();
            }
            else {
                yield return new WaitForSeconds(0.3f);
                GameObject angleAppliance = GameObject.Instantiate(Section_Prefab.transform.Find("AngleAppliance").gameObject);
                angleAppliance.transform.parent = parentGo.transform;
                angleAppliance.transform.position =new Vector3(triangleGo.transform.Find("Down").position.x - triangleGo.transform.Find("Down").GetComponent<Renderer>().bounds.size.x / 2, triangleGo.transform.Find("Down").position.y +angleAppliance.GetComponent<Renderer>().bounds.size.y / 2 -0.14f);
                
                yield return new WaitForSeconds(0.8f);
                angleAppliance.SetActive(false);
                Finish();
            }
        }
        else {
            // On a wrong pick the labels are hidden and the ruler copies drop 6.1 units, drawn
            // above the buttons' badges.
            m_currentTestIsCorrect = false;
            foreach (GameObject go in textList)
                go.SetActive(false);
            foreach (GameObject go in lineList) {
                go.GetComponent<SpriteRenderer>().sortingOrder = 6;
                iTween.MoveTo(go, iTween.Hash("y", go.transform.position.y - 6.1f, "time", 0.6f, "easeType", "Linear"));
            }
           
            yield return new WaitForSeconds(0.8f);
            p_beaconMiddle.transform.position = new Vector3(1.1f, 0);
            Finish();
        }
    }

    /// <summary>
    /// On success advances the test and reports progress as a fraction: after the third correct
    /// test the value is 3 / 5 = 0.6. On failure m_currentTest stays the same.
    /// </summary>
    void Finish() {
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float value = m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(value);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second before handing the finished test to the base class.
    /// </summary>
    IEnumerator WaitOnFailure() { yield return new WaitForSeconds(1f); base.OnTestFinished(); }
    void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }


    /// <summary>
    /// Destroying parentGo removes the question, buttons, triangles, ruler and clones; the rebuild
    /// uses m_currentTest.
    /// </summary>
    protected override void NewTest() {
        Destroy(parentGo);
        BuildSectionUI();
    }
    
    /// <summary>
    /// Rebuilds the current test with the same pre-generated triangles after clearing the highlight
    /// and the correct flag; ignored while a pick animates.
    /// </summary>
    void RedoCurrentTest() {
        if (m_duringAnimation) return;

        if (m_confirmedResult)
            MouseExit(m_confirmedResult);

        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void InitBarrier() {
    }
    enum chineseText {
        一 = 1, 二, 三, 四, 五, 六, 七, 八, 九
    }
}
