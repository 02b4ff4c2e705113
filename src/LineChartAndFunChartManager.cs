/*
 * Runs a three-level chart exercise in Unity that turns four random month values (1 to 9) into a
 * line chart and a pie chart. Start loads prefabs, sets their fonts, draws the values for every
 * test and builds the scene for the current level. MouseActions then routes pointer events by
 * level: on desktop a "down" commits, while on tablets an "up" commits after a matching "down". A
 * commit locks input through m_duringAnimation and m_controlRedo and hands off to coroutines that
 * animate, compare with the correct values and call Finish. NewTest tears the scene down and
 * rebuilds it using the same shared lists and fields.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LineChartAndFunChartManager : SectionManager
{
    #region prefab
    /// <summary>
    /// Scene instances built by BuildSectionUI. NewTest destroys the root ones, and children such
    /// as lines, the table and the expression go with their parents.
    /// </summary>
    GameObject m_bgForMenu;
    GameObject m_left,m_coordinate0;
    GameObject m_sure;
    /// <summary>
    /// m_line, m_drawSector, m_radius and m_outLine only hold the object most recently made in a
    /// loop. m_showNum is the percentage label of the current level 1 slice hover, replaced on each
    /// hover.
    /// </summary>
    GameObject m_line,m_table,m_circle,m_drawSector,m_sectorParent,m_radius,m_showNum,m_object,
    m_expression,m_expressions,m_outLine,m_showSumNum;
    /// <summary>
    /// Grid points in chart order. In levels 0 and 2 these are the points the player picked, one
    /// per column, sorted by column in CreateLine. In level 1 they are the correct points of the
    /// pre-drawn chart.
    /// </summary>
    List<GameObject> m_squareList = new List<GameObject>();
    /// <summary>
    /// Segments joined between the points of m_squareList; these are the ones flashed red and blue
    /// on a wrong answer.
    /// </summary>
    List<GameObject> m_line0List = new List<GameObject>();
    /// <summary>
    /// Levels 0 and 2: the correct grid point of each column the player picked. They are added in
    /// pick order and later sorted to line up with m_squareList.
    /// </summary>
    List<GameObject> m_point0List = new List<GameObject>();
    /// <summary>
    /// Level 1: equal slices still open for choice; ChangeCollider removes chosen ones from the
    /// front. Level 2: the four month sectors in month order.
    /// </summary>
    List<GameObject> m_sectorList = new List<GameObject>();
    /// <summary>
    /// Level 1: four inactive copies of the circle prefab. One is shown per correct choice to keep
    /// that choice's boundary radii drawn.
    /// </summary>
    List<GameObject> m_hideLineList = new List<GameObject>();
    /// <summary>
    /// Slices of the current level 1 choice. They are recoloured with the month's point colour once
    /// a month label has been matched to them.
    /// </summary>
    List<GameObject> m_choiceCircleList = new List<GameObject>();
    /// <summary>
    /// Level 1 month labels not yet used; a label is removed once its expression has run.
    /// </summary>
    List<GameObject> m_monthList = new List<GameObject>();
    /// <summary>
    /// Level 2 middle radius of each sector. Its Point, Point0 and Point1 children place the month
    /// label, the percentage and the pulled-out sector.
    /// </summary>
    List<GameObject> m_radiusList = new List<GameObject>();
    /// <summary>
    /// Level 2 percentage label per month, read back into the expression rows.
    /// </summary>
    List<GameObject> m_numList = new List<GameObject>();
    /// <summary>
    /// Level 2 Answer0 numbers that fly from the expression rows to the correct grid points.
    /// </summary>
    List<GameObject> m_moveNumList = new List<GameObject>();
    /// <summary>
    /// Tablet only: the object pressed with "down" whose "up" may commit. It is cleared on "exit"
    /// or after the commit.
    /// </summary>
    GameObject m_iosObj;
    /// <summary>
    /// Tablet only: the level 1 slice last touched, waiting for the confirm button.
    /// </summary>
    GameObject m_iosClick;

    #endregion

    #region prefab_2
    /// <summary>
    /// Assets loaded once by LoadAssetBundle. LoadFont edits some of them in place before any copy
    /// is made, so every copy inherits those edits.
    /// </summary>
    Sprite m_BGPrefab;
    GameObject m_bgForMenuPrefab;
    GameObject m_leftPrefab, m_coordinatePrefab;
    GameObject m_surePrefab;
    GameObject m_linePrefab, m_tablePrefab, m_circlePrefab, m_drawSectorPrefab, m_radiusPrefab,
    m_objectPrefab, m_expressionPrefab, m_expressionsPrefab;
    #endregion
    
    /// <summary>
    /// m_currentTest indexes m_randomChoice and only grows in Finish on a correct answer. m_maxTest
    /// is the number of tests and the length of m_randomChoice.
    /// </summary>
    int m_currentTest, m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// m_duringAnimation drops every pointer event while a commit is animating. m_controlRedo
    /// blocks only redo, return, info and gold. Both are set together on each commit and cleared
    /// together when the step ends or NewTest runs.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Levels 0 and 2: columns picked so far, and Sure needs exactly 4. Level 1: slice choices
    /// made, also used to pick the next hide-line copy. NewTest resets it to 0.
    /// </summary>
    int m_index;
    /// <summary>
    /// Four values per test, drawn once in InitGameVariables, so redoing a test shows the same
    /// numbers.
    /// </summary>
    List<int>[] m_randomChoice;
    /// <summary>
    /// Sum of the current test's four values, from 4 to 36. Level 1 cuts the circle into this many
    /// slices; level 2 divides by it for each sector's share.
    /// </summary>
    int m_sumNum;
    bool m_controlRedo;
    /// <summary>
    /// A new CircleMesh is made for each generated mesh.
    /// </summary>
    CircleMesh m_circleMesh;

    // Use this for initialization
    void Start()
    {
        // The order matters. LoadFont writes into prefabs that LoadAssetBundle must already have
        // loaded. BuildSectionUI reads m_randomChoice and m_currentLevel, which InitGameVariables
        // sets.
        base.BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fetches the background sprite and every prefab by name from p_assetBundle; this must run
    /// before LoadFont and before any instance is created.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_leftPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Left");
        m_coordinatePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Coordinate");
        m_surePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Sure");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Line");
        m_tablePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Table");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Circle");
        m_drawSectorPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Sector");
        m_radiusPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Radius");
        m_objectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Obj");
        m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Expression");
        m_expressionsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_MonthExpressions");
    }

    /// <summary>
    /// 加载字体
    /// </summary>
    protected void LoadFont()
    {
        // Each TextMesh gets the font, and its MeshRenderer gets that font's material. A TextMesh
        // draws its glyphs with the renderer's material, so setting only the font would leave the
        // old texture.
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;

        m_coordinatePrefab.transform.Find("Bottom/Num").GetComponent<TextMesh>().font = defaultFont;
        m_coordinatePrefab.transform.Find("Bottom/Num").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_coordinatePrefab.transform.Find("Left/Descripte").GetComponent<TextMesh>().font = defaultFont;
        m_coordinatePrefab.transform.Find("Left/Descripte").GetComponent<MeshRenderer>().material = defaultFont.material;
        // The loop counts follow the prefabs' child layout: 11 left-axis numbers, 4 month labels
        // and later 6 table month labels. A missing child makes Find return null.
        for (int i = 0; i < 11; i++)
        {
            m_coordinatePrefab.transform.Find("Left/Num/" + i).GetComponent<TextMesh>().font = defaultFont;
            m_coordinatePrefab.transform.Find("Left/Num/" + i).GetComponent<MeshRenderer>().material = defaultFont.material;
        }

        for (int j = 0; j < 4; j++)
        {
            m_coordinatePrefab.transform.Find("Month/" + j).GetComponent<TextMesh>().font = defaultFont;
            m_coordinatePrefab.transform.Find("Month/" + j).GetComponent<MeshRenderer>().material = defaultFont.material;

            m_tablePrefab.transform.Find("Num/" + j).GetComponent<TextMesh>().font = defaultFont;
            m_tablePrefab.transform.Find("Num/" + j).GetComponent<MeshRenderer>().material = defaultFont.material;
            m_tablePrefab.transform.Find("Num/" + j + "/Blue").GetComponent<TextMesh>().font = defaultFont;
            m_tablePrefab.transform.Find("Num/" + j + "/Blue").GetComponent<MeshRenderer>().material = defaultFont.material;

            m_objectPrefab.transform.Find("Num/" + j).GetComponent<TextMesh>().font = defaultFont;
            m_objectPrefab.transform.Find("Num/" + j).GetComponent<MeshRenderer>().material = defaultFont.material;
            m_objectPrefab.transform.Find("Num/" + j + "/Blue").GetComponent<TextMesh>().font = defaultFont;
            m_objectPrefab.transform.Find("Num/" + j + "/Blue").GetComponent<MeshRenderer>().material = defaultFont.material;

            m_expressionsPrefab.transform.Find(j.ToString()).GetComponent<TextMesh>().font = defaultFont;
            m_expressionsPrefab.transform.Find(j.ToString()).GetComponent<MeshRenderer>().material = defaultFont.material;
            // Every child of each expression row is expected to carry a TextMesh and a
            // MeshRenderer.
            for (int h = 0; h < m_expressionsPrefab.transform.Find(j.ToString()).childCount; h++)
            {
                m_expressionsPrefab.transform.Find(j.ToString()).GetChild(h).GetComponent<TextMesh>().font = defaultFont;
                m_expressionsPrefab.transform.Find(j.ToString()).GetChild(h).GetComponent<MeshRenderer>().material = defaultFont.material;
            }
        }

        m_surePrefab.transform.Find("Num").GetComponent<TextMesh>().font = defaultFont;
        m_surePrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = defaultFont.material;

        for (int i = 0; i < 6; i++)
        {
            m_tablePrefab.transform.Find("Month/Num" + i).GetComponent<TextMesh>().font = defaultFont;
            m_tablePrefab.transform.Find("Month/Num" + i).GetComponent<MeshRenderer>().material = defaultFont.material;
        }

        m_expressionPrefab.transform.Find("Answer1").GetComponent<TextMesh>().font = defaultFont;
        m_expressionPrefab.transform.Find("Answer1").GetComponent<MeshRenderer>().material = defaultFont.material;
        for (int i = 0; i < m_expressionPrefab.transform.Find("Common").childCount; i++)
        {
            m_expressionPrefab.transform.Find("Common").GetChild(i).GetComponent<TextMesh>().font = defaultFont;
            m_expressionPrefab.transform.Find("Common").GetChild(i).GetComponent<MeshRenderer>().material = defaultFont.material;
        }

        // Sets the click radius of every grid Point (Square/column/row/Point) to 0.2 on the
        // prefab, so each copy made later inherits it.
        for (int i=0;i<m_coordinatePrefab.transform.Find("Square").childCount;i++)
        {
            for(int j=0;j<m_coordinatePrefab.transform.Find("Square/"+i).childCount;j++)
            {
                m_coordinatePrefab.transform.Find("Square/"+i+"/"+j+"/Point").GetComponent<CircleCollider2D>().radius = 0.2f;
            }
        }

    }

    protected override void InitGameVariables()
    {
        // Read once per scene; BuildSectionUI and MouseActions branch on it.
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomChoice = new List<int>[m_maxTest];
        int temp = 0;
        for (int i = 0; i < m_maxTest; i++)
        {
            m_randomChoice[i] = new List<int>();
            for (int j = 0; j < 4; j++)
            {
                // Range with int arguments excludes the upper bound, so each value is 1 to 9.
                // BuildSectionUI turns value v into grid row v - 1, giving rows 0 to 8.
                temp = UnityEngine.Random.Range(1, 10);
                m_randomChoice[i].Add(temp);
            }
        }
    }

    protected override void BuildSectionUI()
    {
        // Hides the tablet confirm button; level 1 shows it again when a slice is touched.
        ChangeiOSConfirmButton(false);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

        // Level 0 puts the player at x -5.5; levels 1 and 2 put the player at x -2.
        if (m_currentLevel == 0)
        {
            p_player.transform.position = new Vector3(-5.5f, -3.55f, 0);
        }
        else
        {
            p_player.transform.position = new Vector3(-2f, -3.55f, 0);
        }

        #region Level_0 or Level_2
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);
        m_bgForMenu.name = "BgForMenu";

        m_left = Instantiate(m_leftPrefab);
        m_left.name = "Left";
        m_left.transform.Find("Choice").gameObject.SetActive(false);
        // Levels 1 and 2 stretch the left panel's background to 5 by 13 and move it to x -4.5.
        if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            m_left.transform.Find("Bg").localScale = new Vector3(5, 13, 1);
            m_left.transform.Find("Bg").position = new Vector3(-4.5f, 0.03f, 0);
        }
        
        m_coordinate0 = Instantiate(m_coordinatePrefab);
        m_coordinate0.name = "Coordinate0";
        // All levels share the grid. Only its month row is shown, and the bottom axis caption is
        // set to the month text.
        m_coordinate0.transform.Find("Shape").gameObject.SetActive(false);
        m_coordinate0.transform.Find("Month").gameObject.SetActive(true);
        m_coordinate0.transform.Find("Month").localPosition = new Vector3(0.27f, 0.35f, 0);
        m_coordinate0.transform.Find("Bottom/Num").GetComponent<TextMesh>().text = "月份";

        // Levels 0 and 2 place the grid at x 3; level 1 places it at x -4.5.
        if (m_currentLevel == 0 || m_currentLevel==2)
        {
            m_coordinate0.transform.position = new Vector3(3f, 1f, 0);
        }
        else if(m_currentLevel==1)
        {
            m_coordinate0.transform.position = new Vector3(-4.5f, 1f, 0);
            // Level 1 month labels become buttons with a background, a trigger BoxCollider2D and
            // OnMouseAction, but the collider and handler start disabled. ChangeCollider enables
            // them after a slice choice, and ShowExpressionAndCompare disables the rest again.
            for (int i = 0; i < 4; i++)
            {
                m_coordinate0.transform.Find("Month/" + i + "/Bg").gameObject.SetActive(true);
                m_coordinate0.transform.Find("Month/" + i).gameObject.AddComponent<BoxCollider2D>();
                m_coordinate0.transform.Find("Month/" + i).gameObject.AddComponent<OnMouseAction>().enabled = false;
                m_coordinate0.transform.Find("Month/" + i).GetComponent<BoxCollider2D>().enabled = false;
                m_coordinate0.transform.Find("Month/" + i).GetComponent<BoxCollider2D>().isTrigger = true;
                m_monthList.Add(m_coordinate0.transform.Find("Month/" + i).gameObject);
            }
        }

        if(m_currentLevel==0 || m_currentLevel==2)
        {
            if(m_currentLevel==0)
            {
                m_table = Instantiate(m_tablePrefab);
                m_table.name = "Table";
                // Level 0 table: each value is written twice. The Blue copy is the one CreateLine
                // flies onto the grid; the plain one stays in the table.
                for (int i = 0; i < 4; i++)
                {
                    m_table.transform.Find("Num/" + i).GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
                    m_table.transform.Find("Num/" + i + "/Blue").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
                }
                m_table.transform.SetParent(m_left.transform);
            }

            // Levels 0 and 2 use the Sure button to submit the four picked points.
            m_sure = Instantiate(m_surePrefab);
            m_sure.name = "Sure";
        }
        else if(m_currentLevel==1)
        {
            m_sumNum = 0;

            m_circle = Instantiate(m_circlePrefab);
            m_circle.name = "Circle";
            // Level 1 moves the circle 2 to the right of its prefab position and shows all of its
            // children, including Radius0, Radius1 and Radius2, which the hover code turns.
            m_circle.transform.position = new Vector3(m_circle.transform.position.x + 2f, m_circle.transform.position.y, 0);
            for (int i = 0; i < m_circle.transform.childCount; i++)
            {
                m_circle.transform.GetChild(i).gameObject.SetActive(true);
            }

            // Level 1 pre-draws the correct chart. For value v in column i it shows row v - 1's
            // Point and stores it in m_squareList in column order.
            for (int i = 0; i < 4; i++)
            {
                m_sumNum += m_randomChoice[m_currentTest][i];
                m_coordinate0.transform.Find("Square").GetChild(i).Find((m_randomChoice[m_currentTest][i] - 1) + "/Point").GetComponent<SpriteRenderer>().enabled = true;
                m_squareList.Add(m_coordinate0.transform.Find("Square").GetChild(i).Find((m_randomChoice[m_currentTest][i] - 1) + "/Point").gameObject);
            }
            
            float m_distance = 0;
            float m_lineLength = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
            float x = 0, y = 0, m_angle = 0;
            bool m_flag = true;
            for (int i = 0; i < m_squareList.Count; ++i)
            {
                m_squareList[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
            }
            // Each segment starts at point i, is turned by atan(dy/dx) in degrees and stretched by
            // distance over the line sprite's width. Example: dx 1 and dy 1 give 45 degrees and a
            // length of 1.414; with a 0.5-wide sprite the x scale is about 2.83.
            for (int i = 0; i < 3; i++)
            {
                x = m_squareList[i + 1].transform.position.x - m_squareList[i].transform.position.x;
                y = m_squareList[i + 1].transform.position.y - m_squareList[i].transform.position.y;
                m_angle = Mathf.Atan(y / x) * Mathf.Rad2Deg;
                m_distance = Vector3.Distance(m_squareList[i].transform.position, m_squareList[i + 1].transform.position);
                m_line = Instantiate(m_linePrefab);
                m_line.name = "Line" + i;
                m_line.SetActive(true);
                m_line.transform.position = m_squareList[i].transform.position;
                m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
                m_line.transform.localScale = new Vector3(m_distance / m_lineLength, 1, 1);
                m_line.transform.SetParent(m_coordinate0.transform);
                m_line0List.Add(m_line);
            }

            m_sectorParent = new GameObject("SectorParent");

            // Splits the circle into m_sumNum equal slices of 360 / m_sumNum degrees, e.g. 18
            // degrees for a sum of 20. The name holds the slice's negative angle (0, -18, -36,
            // ...). Slices start as fully transparent white and take hits through a MeshCollider.
            for (int i = 0; i < m_sumNum; i++)
            {
                m_circleMesh = new CircleMesh();
                m_drawSector = Instantiate(m_drawSectorPrefab);
                m_drawSector.name = (-(360f / m_sumNum) * i).ToString();
                m_drawSector.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawSector.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawSector.GetComponent<Renderer>().sortingOrder = 4;
                // The last argument, 90 - (i - m_sumNum + 1) * step, equals 90 - (i + 1) * step
                // modulo 360, so it moves one step clockwise per slice. For a sum of 20 and i 0 it
                // is 432, i.e. 72.
                m_drawSector.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.35f, 50, 0, (360f / m_sumNum), 90 - (i-m_sumNum+1) * (360f / m_sumNum));
                m_drawSector.transform.position = m_circle.transform.position;
                m_drawSector.AddComponent<MeshCollider>();
                m_drawSector.AddComponent<OnMouseAction>();
                m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                m_drawSector.transform.SetParent(m_sectorParent.transform);
                m_sectorList.Add(m_drawSector);
            }

            // Four hidden circle copies, one per possible choice, sit under SectorParent so
            // NewTest removes them with it.
            for (int i = 0; i < 4; i++)
            {
                m_radius = Instantiate(m_circlePrefab);
                m_radius.name = "HideLine";
                m_radius.transform.position = m_circle.transform.position;
                m_radius.SetActive(false);
                m_radius.transform.SetParent(m_sectorParent.transform);
                m_hideLineList.Add(m_radius);
                for (int j = 0; j < m_radius.transform.childCount; j++)
                {
                    m_radius.transform.GetChild(j).gameObject.SetActive(true);
                }
            }
        }

        if(m_currentLevel==2)
        {
            m_sumNum = 0;
            for (int i = 0; i < 4; i++)
            {
                m_sumNum += m_randomChoice[m_currentTest][i];
            }

            m_circle = Instantiate(m_circlePrefab);
            m_circle.name = "Circle";
            // Level 2 moves the circle 6.5 left and 0.5 up from its prefab position.
            m_circle.transform.position = new Vector3(m_circle.transform.position.x - 6.5f, m_circle.transform.position.y + 0.5f, 0);
            m_circle.GetComponent<SpriteRenderer>().sortingOrder = 11;

            float m_circleAngle = 0;

            m_sectorParent = new GameObject("SectorParent");

            // Level 2 draws the finished pie. Each month's sector spans 360 * v / sum degrees and
            // starts at 90 minus the running total. Example: values 2, 3, 5 and 10 (sum 20) give
            // spans 36, 54, 90 and 180 and starts 54, 0, -90 and -270.
            for (int i = 0; i < 4; i++)
            {
                m_circleAngle += (360f * m_randomChoice[m_currentTest][i] / m_sumNum);
                m_circleMesh = new CircleMesh();
                m_drawSector = Instantiate(m_drawSectorPrefab);
                m_drawSector.name = "Sector";
                m_drawSector.transform.position = m_circle.transform.position;
                m_drawSector.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawSector.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawSector.GetComponent<Renderer>().sortingOrder = 12;
                m_drawSector.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.35f, 50, 0, (360f * m_randomChoice[m_currentTest][i] / m_sumNum), 90 - m_circleAngle);
                m_drawSector.AddComponent<MeshCollider>().enabled = false;
                m_drawSector.AddComponent<OnMouseAction>().enabled = false;
                m_drawSector.transform.SetParent(m_sectorParent.transform);
                m_sectorList.Add(m_drawSector);

                switch (i)
                {
                    case 0:
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(104, 210, 230, 255));
                        break;
                    case 1:
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));
                        break;
                    case 2:
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 188, 255));
                        break;
                    case 3:
                        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 193, 255));
                        break;
                }
                
                // Each sector gets three radius lines. j 0 is at start + span, j 2 at the start
                // value, and j 1 halfway between (hidden and kept in m_radiusList). In the example
                // the first sector's lines sit at 90, 72 and 54 degrees.
                for(int j=0;j<3;j++)
                {
                    m_radius = Instantiate(m_radiusPrefab);
                    m_radius.name = j.ToString();
                    m_radius.transform.position = m_circle.transform.position;
                    m_radius.GetComponent<SpriteRenderer>().sortingOrder = 13;
                    if(j==0)
                    {
                        m_radius.transform.eulerAngles = new Vector3(0, 0, (90 - m_circleAngle + (360f * m_randomChoice[m_currentTest][i] / m_sumNum)));
                    }
                    else if(j==1)
                    {
                        m_radius.transform.eulerAngles = new Vector3(0, 0, (90 - m_circleAngle + (360f * m_randomChoice[m_currentTest][i] / m_sumNum) * 0.5f));
                        m_radius.SetActive(false);
                        m_radiusList.Add(m_radius);
                    }
                    else
                    {
                        m_radius.transform.eulerAngles = new Vector3(0, 0, (90 - m_circleAngle));
                    }
                    m_radius.transform.SetParent(m_drawSector.transform);
                }

                // A second mesh with the same span and start is coloured dark and parented to the
                // sector. It is made with 2.38, 50 and 2.35 where the sector uses 2.35, 50 and 0.
                m_circleMesh = new CircleMesh();
                m_outLine = Instantiate(m_drawSectorPrefab);
                m_outLine.name = "OutLine";
                m_outLine.transform.position = m_circle.transform.position;
                m_outLine.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_outLine.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_outLine.GetComponent<Renderer>().sortingOrder = 13;
                m_outLine.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.38f, 50, 2.35f, (360f * m_randomChoice[m_currentTest][i] / m_sumNum), 90 - m_circleAngle);
                m_outLine.transform.SetParent(m_drawSector.transform);
                m_outLine.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(93, 57, 11, 255));
            }
            m_object = Instantiate(m_objectPrefab);
            m_object.name = "Object";

            // Puts each month label at its sector's middle-radius Point and its percentage at
            // Point0. Both are then parented to the sector, so they move with it when
            // ShowExpressionsAndCompare pulls the sectors outward.
            for (int i = 0; i < m_radiusList.Count; i++)
            {
                m_object.transform.Find(i.ToString()).gameObject.SetActive(false);
                m_object.transform.Find("Month").gameObject.SetActive(true);
                m_object.transform.Find("Num/"+i).GetComponent<SetSortingOrder>().sortingOrder = 13;
                m_object.transform.Find("Month/" + i).position = m_radiusList[i].transform.Find("Point").position;
                m_object.transform.Find("Num/" + i).position = m_radiusList[i].transform.Find("Point0").position;
                m_object.transform.Find("Num/" + i).localScale = new Vector3(0.7f, 0.7f, 1);
                // The test p % (int)p != 0 picks two decimals when the percentage has a fractional
                // part. For 3 of 20, p is 15 and 15 % 15 = 0, so the label is 15%. For 1 of 6,
                // 16.666 % 16 = 0.666, so the label is 16.67%. Values 1 to 9 over a sum of at most
                // 36 keep p at 2.78 or more, so (int)p is never 0.
                if ((((float)m_randomChoice[m_currentTest][i] / (float)m_sumNum) * 100) % ((int)(((float)m_randomChoice[m_currentTest][i] / (float)m_sumNum) * 100)) != 0)
                {
                    m_object.transform.Find("Num/" + i).GetComponent<TextMesh>().text = (((float)m_randomChoice[m_currentTest][i] / (float)m_sumNum) * 100).ToString("F2") + "%";
                }
                else
                {
                    m_object.transform.Find("Num/" + i).GetComponent<TextMesh>().text = (((float)m_randomChoice[m_currentTest][i] / (float)m_sumNum) * 100).ToString() + "%";
                }

                m_numList.Add(m_object.transform.Find("Num/" + i).gameObject);

                m_object.transform.Find("Month/" + i).SetParent(m_sectorList[i].transform);
                m_object.transform.Find("Num/" + i).SetParent(m_sectorList[i].transform);
            }

            // A copy of the object prefab's first number label shows the total.
            m_showSumNum = Instantiate(m_objectPrefab.transform.Find("Num/0").gameObject);
            m_showSumNum.name = "ShowSumNum";
            m_showSumNum.GetComponent<SetSortingOrder>().sortingOrder = 11;
            m_showSumNum.GetComponent<TextMesh>().text = "总数为" + m_sumNum.ToString();
            m_showSumNum.transform.position = new Vector3(-4.5f, -2, 0);

            m_expressions = Instantiate(m_expressionsPrefab);
            m_expressions.name = "Expressions";
        }
        #endregion
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Every event is dropped during an animation. While m_controlRedo is set, only the return,
        // info and gold buttons are refused here; redo is refused below.
        if (m_duringAnimation)
        {
            return;
        }
        else if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // The base handler runs first and may set p_blocked, which stops all level handling for
        // this event.
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }

        // Levels 0 and 2 find grid Points through sender.transform.parent.parent, which for
        // Square/i/j/Point is column i. Any sender other than Sure is therefore expected to have
        // two parents.
        if(m_currentLevel==0 || m_currentLevel==2)
        {
            for (int i = 0; i < m_coordinate0.transform.Find("Square").childCount; i++)
            {
                // Highlighting: on desktop the Point shows on "enter"; on tablets it shows on
                // "down" and is remembered in m_iosObj. On both it hides on "exit".
                if(sender!=m_sure && sender.transform.parent.parent== m_coordinate0.transform.Find("Square").GetChild(i) && eventString=="enter" && !ResourceManager.Instance.isTablet)
                {
                    m_coordinate0.transform.Find("Square").GetChild(i).Find(sender.transform.parent.name + "/Point").GetComponent<SpriteRenderer>().enabled = true;
                }
                if (sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i) && eventString == "exit")
                {
                    m_coordinate0.transform.Find("Square").GetChild(i).Find(sender.transform.parent.name + "/Point").GetComponent<SpriteRenderer>().enabled = false;
                    if(ResourceManager.Instance.isTablet && sender==m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
                if (sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i) && eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    m_coordinate0.transform.Find("Square").GetChild(i).Find(sender.transform.parent.name + "/Point").GetComponent<SpriteRenderer>().enabled = true;
                    m_iosObj = sender;
                }
                // A pick in column i is committed on desktop by "down", and on tablets by the "up"
                // after a "down" on the same point. The picked point and column i's correct point
                // (row v - 1) are stored, and all 10 Points of the column are switched off. So
                // each column can be picked once, and m_index reaches at most 4.
                if (sender != m_sure && sender.transform.parent.parent == m_coordinate0.transform.Find("Square").GetChild(i))
                {
                    if(eventString=="down" && !ResourceManager.Instance.isTablet || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
                    {
                        m_duringAnimation = true;
                        m_controlRedo = true;
                        if (ResourceManager.Instance.isTablet)
                        {
                            m_iosObj = null;
                        }
                        m_index++;
                        m_squareList.Add(sender);
                        m_point0List.Add(m_coordinate0.transform.Find("Square").GetChild(i).Find((m_randomChoice[m_currentTest][i] - 1) + "/Point").gameObject);
                        for (int j = 0; j < 10; j++)
                        {
                            m_coordinate0.transform.Find("Square").GetChild(i).Find(j + "/Point").GetComponent<CircleCollider2D>().enabled = false;
                            m_coordinate0.transform.Find("Square").GetChild(i).Find(j + "/Point").GetComponent<OnMouseAction>().enabled = false;
                        }
                        StartCoroutine("Sleep");
                    }
                }
            }
            if(sender == m_sure)
            {
                if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(true);
                }
                // && binds tighter than ||, so the highlight goes off on any "exit", and on a
                // tablet "up" while fewer than four columns are picked.
                if(eventString=="exit" || ResourceManager.Instance.isTablet && eventString=="up" && m_index<4)
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(false);
                    if(ResourceManager.Instance.isTablet && sender==m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
                if(ResourceManager.Instance.isTablet && eventString=="down")
                {
                    m_sure.transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }
                // Submission needs all four columns. The button is hidden so it cannot fire twice,
                // and CreateLine takes over with input locked.
                if (eventString == "down" && m_index == 4 && !ResourceManager.Instance.isTablet ||ResourceManager.Instance.isTablet && eventString == "up" && m_index == 4 && m_iosObj)
                {
                    m_duringAnimation = true;
                    m_controlRedo = true;
                    m_sure.SetActive(false);
                    if(ResourceManager.Instance.isTablet)
                    {
                        m_iosObj = null;
                    }
                    StartCoroutine("CreateLine");
                }
            }
        }
        else if(m_currentLevel==1)
        {
            // Level 1 slices: index i counts from the first slice still open, so hovering slice i
            // selects i + 1 slices.
            for (int i = 0; i < m_sectorList.Count; i++)
            {
                if (sender == m_sectorList[i] && eventString == "enter")
                {
                    // On a tablet, a new touch can arrive while an earlier slice is still selected
                    // (m_iosClick), so the old highlight, Radius1 and label are cleared first.
                    if(m_iosClick)
                    {
                        for(int j=0;j<m_sectorList.Count;j++)
                        {
                            m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                        }
                        m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, 90);
                        Destroy(m_showNum);
                    }

                    for (int j = 0; j <= i; j++)
                    {
                        m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
                    }

                    // Unity reports euler angles from 0 to 360. Values above 90 are lowered by
                    // 360, so the start lies in (-270, 90]. Radius1 goes (i + 1) steps clockwise
                    // from Radius0, and Radius2 half as far. With a sum of 20, Radius0 at 90 and i
                    // 4, Radius1 lands at 0 and Radius2 at 45.
                    float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
                    if(m_tempAngel>90)
                    {
                        m_tempAngel = m_tempAngel - 360;
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / m_sumNum) + m_tempAngel);
                    m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / (m_sumNum*2)) + m_tempAngel);

                    m_showNum = Instantiate(m_objectPrefab.transform.Find("Num/0").gameObject);
                    m_showNum.name = "ShowNum";
                    // Formats (i + 1) of the sum with the same rule as the level 2 labels, e.g. 5
                    // of 20 gives 25%. ShowExpressionAndCompare compares its own text with this
                    // exact string.
                    if(((((float)(i + 1)) / (float)m_sumNum) * 100) % ((int)((((float)(i + 1)) / (float)m_sumNum) * 100)) != 0)
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((((float)(i + 1)) / (float)m_sumNum) * 100).ToString("F2") + "%";
                    }
                    else
                    {
                        m_showNum.GetComponent<TextMesh>().text = ((((float)(i + 1)) / (float)m_sumNum) * 100).ToString() + "%";
                    }
                    
                    m_showNum.transform.position = m_circle.transform.Find("Radius2/Point").position - new Vector3(0.5f,0,0);
                    m_showNum.transform.SetParent(m_sectorParent.transform);
                    m_showNum.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;

                    // Tablets need the confirm button to commit, so it is shown and the touched
                    // slice is remembered.
                    if(ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(true);
                        m_iosClick = sender;
                    }
                }
                if (sender == m_sectorList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int j = 0; j <= i; j++)
                    {
                        m_sectorList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 0));
                    }
                    m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, 90);
                    Destroy(m_showNum);
                }
                // Desktop commits on "down" over the slice. A tablet commits when the confirm
                // button is released while m_iosClick holds this slice, and sender is swapped back
                // to that slice. Slices 0 to i become the current choice, and ChangeCollider locks
                // the slices and opens the month labels.
                if (sender == m_sectorList[i] && eventString == "down" && !ResourceManager.Instance.isTablet || m_iosClick==m_sectorList[i] && eventString == "up" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton)
                {
                    if (ResourceManager.Instance.isTablet)
                    {
                        ChangeiOSConfirmButton(false);
                        sender = m_iosClick;
                        m_iosClick = null;
                    }
                    m_duringAnimation = true;
                    m_controlRedo = true;
                    m_index++;
                    m_choiceCircleList.Clear();
                    for (int j = 0; j <= i; j++)
                    {
                        m_choiceCircleList.Add(m_sectorList[j]);
                    }
                    StartCoroutine(ChangeCollider(i));
                }
            }

            // Month labels grow their background to 1.05 by 1.25 on hover (desktop "enter", tablet
            // "down") and return to 1 by 1.2 on "exit".
            for (int i = 0; i < m_coordinate0.transform.Find("Month").childCount; i++)
            {
                if (sender == m_coordinate0.transform.Find("Month").GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
                {
                    m_coordinate0.transform.Find("Month").GetChild(i).Find("Bg").localScale = new Vector3(1.05f, 1.25f, 1);
                }
                if (sender == m_coordinate0.transform.Find("Month").GetChild(i).gameObject && eventString == "exit")
                {
                    m_coordinate0.transform.Find("Month").GetChild(i).Find("Bg").localScale = new Vector3(1f, 1.2f, 1);
                    if(ResourceManager.Instance.isTablet && sender==m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
                if (sender == m_coordinate0.transform.Find("Month").GetChild(i).gameObject && eventString == "down" && ResourceManager.Instance.isTablet)
                {
                    m_coordinate0.transform.Find("Month").GetChild(i).Find("Bg").localScale = new Vector3(1.05f, 1.25f, 1);
                    m_iosObj = sender;
                }
                if (sender == m_coordinate0.transform.Find("Month").GetChild(i).gameObject)
                {
                    // Builds a hidden expression with the four values in Num1 to Num4 and moves it
                    // 0.5 left. The label then moves at speed 5 to the expression's Point, with
                    // ShowExpressionAndCompare named as the completion callback and the label as
                    // its argument.
                    if(eventString=="down" && !ResourceManager.Instance.isTablet || ResourceManager.Instance.isTablet && eventString =="up" && m_iosObj)
                    {
                        m_duringAnimation = true;
                        m_controlRedo = true;
                        m_coordinate0.transform.Find("Month").GetChild(i).Find("Bg").gameObject.SetActive(false);
                        m_expression = Instantiate(m_expressionPrefab);
                        m_expression.name = "Expression";
                        for (int j = 1; j < 5; j++)
                        {
                            m_expression.transform.Find("Common/Num" + j).GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][j - 1].ToString();
                        }
                        m_expression.transform.SetParent(m_left.transform);
                        m_expression.transform.position = new Vector3(m_expression.transform.position.x - 0.5f, m_expression.transform.position.y, 0);
                        m_expression.SetActive(false);
                        iTween.MoveTo(sender, iTween.Hash("position", m_expression.transform.Find("Point").position, "speed", 5f, "EaseType", "linear", "oncomplete", "ShowExpressionAndCompare", "oncompletetarget", this.gameObject, "oncompleteparams", sender));
                    }
                }
            }
        }
    }

    IEnumerator Sleep()
    {
        // Keeps both locks on for 0.01 s after a grid pick, then releases them.
        yield return new WaitForSeconds(0.01f);
        m_duringAnimation = false;
        m_controlRedo = false;
    }

    void RedoCurrentTest()
    {
        // The test is marked not correct and rebuilt. m_currentTest does not change, so the same
        // four values come back.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    protected override void NewTest()
    {
        // Destroys the root objects; lines, the table, expressions, slices and labels go with
        // their parents. Unity's Destroy takes effect at the end of the frame, but after this runs
        // every list is empty and BuildSectionUI has filled the fields with new instances. The
        // locks and m_index are reset after the rebuild.
        Destroy(m_bgForMenu);
        Destroy(m_left);
        Destroy(m_coordinate0);
        Destroy(m_sure);
        Destroy(m_sectorParent);
        Destroy(m_circle);
        Destroy(m_object);
        Destroy(m_expressions);
        Destroy(m_showSumNum);
        m_line0List.Clear();
        m_point0List.Clear();
        m_squareList.Clear();
        m_choiceCircleList.Clear();
        m_hideLineList.Clear();
        m_monthList.Clear();
        m_sectorList.Clear();
        m_squareList.Clear();
        m_moveNumList.Clear();
        m_numList.Clear();
        m_radiusList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRedo = false;
        m_index = 0;
    }

    /// <summary>
    /// Declared without override, so it hides the base method. Calls from this class reach this
    /// one, which only forwards to the base.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }


    void Finish()
    {
        // On success m_currentTest moves on, and progress is the fraction done, e.g. 3 / 7 ≈ 0.43
        // after the third test. On failure the index stays, so a retry reuses the same values.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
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

    IEnumerator WaitOnFailure()
    {
        // Waits one second, then calls OnTestFinished.
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    /// <summary>
    /// 改变多边形的碰撞体,关闭点的碰撞
    /// </summary>
    /// <param name="temp">第几个碰撞体</param>
    /// <returns></returns>
    protected IEnumerator ChangeCollider(int temp)
    {
        // Locks all slices and drops the chosen temp + 1 slices from the front of m_sectorList, so
        // the next hover counts from the first free slice. It then enables every unused month
        // label, and input unlocks after 0.1 s. Example: with 20 slices, choosing index 4 leaves
        // 15.
        for(int i=0;i<m_sectorList.Count;i++)
        {
            m_sectorList[i].GetComponent<MeshCollider>().enabled = false;
            m_sectorList[i].GetComponent<OnMouseAction>().enabled = false;
        }
        for (int i = 0; i <= temp; i++)
        {
            // Always removes index 0, since the chosen slices are the first temp + 1 entries.
            m_sectorList.Remove(m_sectorList[0]);
        }
        for (int i = 0; i < m_monthList.Count; i++)
        {
            m_monthList[i].GetComponent<BoxCollider2D>().enabled = true;
            m_monthList[i].GetComponent<OnMouseAction>().enabled = true;
        }
        yield return new WaitForSeconds(0.1f);
        m_duringAnimation = false;
        m_controlRedo = false;
    }

    /// <summary>
    /// 修改多边形的位置、旋转和大小
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateLine()
    {
        float m_distance = 0;
        float m_lineLength = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
        float a = 0, b = 0;
        float m_angle = 0;
        bool m_flag = true;

        // Copies the picks out, then rebuilds m_squareList in column order. Each pass appends the
        // entry whose column name (Square/column/row/Point) equals the current count. Each column
        // holds exactly one pick, so the list runs 0, 1, 2, 3 whatever order the player clicked
        // in.
        List<GameObject> m_sortList = new List<GameObject>();
        List<GameObject> m_sortList0 = new List<GameObject>();
        for (int i = 0; i < m_squareList.Count; ++i)
        {
            m_squareList[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
            m_sortList.Add(m_squareList[i]);
        }
        for (int i = 0; i < m_point0List.Count; i++)
        {
            m_sortList0.Add(m_point0List[i]);
        }
        m_squareList.Clear();

        while(m_squareList.Count!=m_sortList.Count)
        {
            for (int i = 0; i < m_sortList.Count; i++)
            {
                if(m_sortList[i].transform.parent.parent.name== m_squareList.Count.ToString())
                {
                    m_squareList.Add(m_sortList[i]);
                }
            }
        }

        m_sortList.Clear();

        m_point0List.Clear();
        // The correct points are sorted the same way, so index i of both lists is column i.
        while (m_point0List.Count != m_sortList0.Count)
        {
            for (int i = 0; i < m_sortList0.Count; i++)
            {
                if (m_sortList0[i].transform.parent.parent.name == m_point0List.Count.ToString())
                {
                    m_point0List.Add(m_sortList0[i]);
                }
            }
        }
        m_sortList0.Clear();

        // Blue segments join the player's points, built the same way as the level 1 chart in
        // BuildSectionUI.
        for (int i = 0; i < 3; i++)
        {
            a = m_squareList[i + 1].transform.position.x - m_squareList[i].transform.position.x;
            b = m_squareList[i + 1].transform.position.y - m_squareList[i].transform.position.y;
            m_angle = Mathf.Atan(b / a) * Mathf.Rad2Deg;
            m_distance = Vector3.Distance(m_squareList[i].transform.position, m_squareList[i + 1].transform.position);
            m_line = Instantiate(m_linePrefab);
            m_line.name = "Line" + i;
            m_line.SetActive(true);
            m_line.transform.position = m_squareList[i].transform.position;
            m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
            m_line.transform.localScale = new Vector3(m_distance / m_lineLength, 1, 1);
            m_line.transform.SetParent(m_coordinate0.transform);
            m_line0List.Add(m_line);
        }
        yield return new WaitForSeconds(0.5f);
        if (m_currentLevel == 0)
        {
            // The table's Blue numbers fly to just above and left of their correct points (offset
            // -0.2, +0.2) and shrink to 0.8 in 1 s. The 1.05 s wait lets them land before they are
            // parented to the grid, after which they move with it.
            for (int i = 0; i < 4; i++)
            {
                iTween.MoveTo(m_table.transform.Find("Num/" + i + "/Blue").gameObject, iTween.Hash("position", m_coordinate0.transform.Find("Square").GetChild(i).Find((m_randomChoice[m_currentTest][i] - 1) + "/Point").position - new Vector3(0.2f, -0.2f, 0), "time", 1, "EaseType", "linear"));
                iTween.ScaleTo(m_table.transform.Find("Num/" + i + "/Blue").gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 1, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(1.05f);

            for (int i = 0; i < 4; i++)
            {
                m_table.transform.Find("Num/" + i + "/Blue").SetParent(m_coordinate0.transform);
            }
            

            // Yellow segments join the correct points, drawn over the player's line for
            // comparison.
            for (int i = 0; i < 3; i++)
            {
                a = m_point0List[i + 1].transform.position.x - m_point0List[i].transform.position.x;
                b = m_point0List[i + 1].transform.position.y - m_point0List[i].transform.position.y;
                m_angle = Mathf.Atan(b / a) * Mathf.Rad2Deg;
                m_distance = Vector3.Distance(m_point0List[i].transform.position, m_point0List[i + 1].transform.position);
                m_line = Instantiate(m_linePrefab);
                m_line.name = "Line" + i;
                m_line.SetActive(true);
                m_line.GetComponent<SpriteRenderer>().color = Color.yellow;
                m_line.transform.position = m_point0List[i].transform.position;
                m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
                m_line.transform.localScale = new Vector3(m_distance / m_lineLength, 1, 1);
                m_line.transform.SetParent(m_coordinate0.transform);
            }

            // The answer counts only if every picked point sits at the exact position of its
            // column's correct point; since both come from the same grid, that means the same row.
            for (int i = 0; i < m_point0List.Count; i++)
            {
                if (m_point0List[i].transform.position != m_squareList[i].transform.position)
                {
                    m_flag = false;
                    break;
                }
            }

            if (m_flag)
            {
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                // For a wrong answer, the player's segments flash red, blue, red and the grid
                // slides down to y -2.2. The left beacon is then placed at x -7.5, and Finish
                // reports failure.
                for (int i = 0; i < m_line0List.Count; i++)
                {
                    m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = 0; i < m_line0List.Count; i++)
                {
                    m_line0List[i].GetComponent<SpriteRenderer>().color = Color.blue;
                }
                yield return new WaitForSeconds(0.3f);
                for (int i = 0; i < m_line0List.Count; i++)
                {
                    m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
                }
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(m_coordinate0, iTween.Hash("y", -2.2f, "time", 1, "EaseType", "linear"));
                yield return new WaitForSeconds(1);
                m_currentTestIsCorrect = false;
                p_beaconLeft.transform.position = new Vector3(-7.5f, 0, 0);
                Finish();
            }
        }
        else if (m_currentLevel == 2)
        {
            // Level 2 continues in ShowExpressionsAndCompare, with the sorted lists and blue
            // segments already in place.
            StartCoroutine("ShowExpressionsAndCompare");
        }
    }

    /// <summary>
    /// 复杂表达式
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowExpressionsAndCompare()
    {
        Vector3[] m_pos = new Vector3[m_sectorList.Count];
        float m_distance = 0;
        float m_lineLength = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
        float a = 0, b = 0;
        float m_angle = 0;
        bool m_flag = true;
        int m_tempNum = 0;

        // Here m_sectorList holds the four month sectors. Each moves out to Point1 on its middle
        // radius, one at a time. Its row is then filled with the sum, the percentage from
        // m_numList, and the value twice: Answer, and Answer0, which will fly.
        for (int i = 0; i < m_sectorList.Count; i++)
        {
            m_pos[i] = m_radiusList[i].transform.Find("Point1").position;
        }
        for (int i = 0; i < m_sectorList.Count; i++)
        {
            iTween.MoveTo(m_sectorList[i], iTween.Hash("position", m_pos[i], "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            m_expressions.transform.Find(i.ToString()).gameObject.SetActive(true);
            m_expressions.transform.Find(i + "/Sum").GetComponent<TextMesh>().text = (m_sumNum).ToString();
            m_expressions.transform.Find(i + "/Num0").GetComponent<TextMesh>().text = m_numList[i].GetComponent<TextMesh>().text;
            m_expressions.transform.Find(i + "/Answer").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
            m_expressions.transform.Find(i + "/Answer0").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
            m_moveNumList.Add(m_expressions.transform.Find(i + "/Answer0").gameObject);
        }

        // Each row is dimmed to alpha 0.6 at once, and Answer0 is set to alpha 1 after it, so the
        // flying numbers stay fully opaque.
        for (int i = 0; i < 4; i++)
        {
            iTween.ColorTo(m_expressions.transform.Find(i.ToString()).gameObject, iTween.Hash("a", 0.6f, "time", 0));
            iTween.ColorTo(m_expressions.transform.Find(i + "/Answer0").gameObject, iTween.Hash("a", 1, "time", 0));
        }

        // Each Answer0 flies to the correct point of its column with the same offset and scale as
        // the level 0 table numbers.
        for (int i=0;i<m_moveNumList.Count;i++)
        {
            iTween.MoveTo(m_moveNumList[i], iTween.Hash("position", m_coordinate0.transform.Find("Square").GetChild(i).Find((m_randomChoice[m_currentTest][i] - 1) + "/Point").position - new Vector3(0.2f, -0.2f, 0), "time", 1, "EaseType", "linear"));
            iTween.ScaleTo(m_moveNumList[i], iTween.Hash("x", 0.8f, "y", 0.8f, "time", 1, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(1.05f);

        // Yellow segments join the correct points.
        for (int i = 0; i < 3; i++)
        {
            a = m_point0List[i + 1].transform.position.x - m_point0List[i].transform.position.x;
            b = m_point0List[i + 1].transform.position.y - m_point0List[i].transform.position.y;
            m_angle = Mathf.Atan(b / a) * Mathf.Rad2Deg;
            m_distance = Vector3.Distance(m_point0List[i].transform.position, m_point0List[i + 1].transform.position);
            m_line = Instantiate(m_linePrefab);
            m_line.name = "Line" + i;
            m_line.SetActive(true);
            m_line.GetComponent<SpriteRenderer>().color = Color.yellow;
            m_line.transform.position = m_point0List[i].transform.position;
            m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
            m_line.transform.localScale = new Vector3(m_distance / m_lineLength, 1, 1);
            m_line.transform.SetParent(m_coordinate0.transform);
        }

        yield return new WaitForSeconds(0.5f);

        // Same position check as level 0: every picked point must match its column's correct
        // point.
        for (int i = 0; i < m_point0List.Count; i++)
        {
            if (m_point0List[i].transform.position != m_squareList[i].transform.position)
            {
                m_flag = false;
                break;
            }
        }

        if (m_flag)
        {
            // Correct: the sectors slide back to the circle centre, the expressions are hidden,
            // and Finish reports success.
            for (int i = 0; i < m_sectorList.Count; ++i)
            {
                iTween.MoveTo(m_sectorList[i], iTween.Hash("position", m_circle.transform.position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            m_expressions.SetActive(false);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            for (int i = 0; i < m_line0List.Count; i++)
            {
                m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_line0List.Count; i++)
            {
                m_line0List[i].GetComponent<SpriteRenderer>().color = Color.blue;
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_line0List.Count; i++)
            {
                m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
            }

            // The flown numbers are parented to the grid so they slide down with it.
            for (int i = 0; i < m_moveNumList.Count; i++)
            {
                m_moveNumList[i].transform.SetParent(m_coordinate0.transform);
            }

            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(m_coordinate0, iTween.Hash("y", -2.2f, "time", 1, "EaseType", "linear"));
            yield return new WaitForSeconds(1);
            m_currentTestIsCorrect = false;
            p_beaconLeft.transform.position = new Vector3(-7.5f, 0, 0);
            Finish();
        }
    }

    /// <summary>
    /// 简单表达式动画
    /// </summary>
    /// <param name="m_sender"></param>
    /// <returns></returns>
    IEnumerator ShowExpressionAndCompare(GameObject m_sender)
    {
        // Runs as the completion callback of the month label's move. The label's name is its month
        // index, which selects the value and, later, the month's grid point colour.
        int temp = int.Parse(m_sender.name);
        m_expression.SetActive(true);
        m_expression.transform.Find("Common/Num0").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][temp].ToString();
        // Answer1 shows the month's share as a percentage and Answer0 shows it as a ratio. A
        // fractional percentage uses F2 and F4; otherwise the percentage is plain and the ratio
        // F2. Example: 3 of 20 gives 15% and 0.15; 1 of 6 gives 16.67% and 0.1667.
        if ((((float)m_randomChoice[m_currentTest][temp] / (float)m_sumNum) * 100) % ((int)(((float)m_randomChoice[m_currentTest][temp] / (float)m_sumNum) * 100)) != 0)
        {
            m_expression.transform.Find("Answer1").GetComponent<TextMesh>().text = (((float)m_randomChoice[m_currentTest][temp] / (float)m_sumNum) * 100).ToString("F2") + "%";
            m_expression.transform.Find("Common/Answer0").GetComponent<TextMesh>().text = (((float)m_randomChoice[m_currentTest][temp] / (float)m_sumNum)).ToString("F4");
        }
        else
        {
            m_expression.transform.Find("Answer1").GetComponent<TextMesh>().text = (((float)m_randomChoice[m_currentTest][temp] / (float)m_sumNum) * 100).ToString() + "%";
            m_expression.transform.Find("Common/Answer0").GetComponent<TextMesh>().text = (((float)m_randomChoice[m_currentTest][temp] / (float)m_sumNum)).ToString("F2");
        }

        yield return new WaitForSeconds(0.3f);

        // The common part fades out first. The label then flies beside Radius2's Point0 and
        // shrinks, while Answer1 moves 1.8 left of Radius2's Point.
        iTween.ColorTo(m_expression.transform.Find("Common").gameObject, iTween.Hash("a", 0, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);

        m_sender.GetComponent<SetSortingOrder>().sortingOrder = 15;
        iTween.MoveTo(m_sender, iTween.Hash("position", m_circle.transform.Find("Radius2/Point0").position
           , "time", 1.5f, "EaseType", "linear"));
        iTween.ScaleTo(m_sender, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 1.5f, "EaseType", "linear"));
        iTween.MoveTo(m_expression.transform.Find("Answer1").gameObject, iTween.Hash("position"
            , m_circle.transform.Find("Radius2/Point").position - new Vector3(1.8f, 0f, 0f), "time", 1.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(1.55f);

        // The matched label stops taking input.
        m_sender.GetComponent<BoxCollider2D>().enabled = false;
        m_sender.GetComponent<OnMouseAction>().enabled = false;

        for (int i = 0; i < m_choiceCircleList.Count; i++)
        {
            // The chosen slices take the colour of this month's point in the level 1 chart.
            m_choiceCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", m_squareList[int.Parse(m_sender.name)].GetComponent<SpriteRenderer>().color);
        }

        for (int i = 0; i < m_monthList.Count; i++)
        {
            if (m_monthList[i] == m_sender)
            {
                m_monthList.Remove(m_monthList[i]);
            }
        }

        // Both texts come from the same formula over the same sum, so they match exactly when the
        // month's value equals the number of slices chosen. For example, a value of 5 with 5
        // slices chosen gives 25% on both sides for a sum of 20.
        if (m_expression.transform.Find("Answer1").GetComponent<TextMesh>().text == m_showNum.GetComponent<TextMesh>().text)
        {
            iTween.MoveTo(m_expression.transform.Find("Answer1").gameObject, iTween.Hash("position",
                m_circle.transform.Find("Radius2/Point").position - new Vector3(0.5f, 0f, 0f), "time", 0.5f, "EaseType", "linear")); 
            yield return new WaitForSeconds(0.55f);

            // After fewer than four matches, a hide-line copy keeps this choice's Radius0 and
            // Radius1, with its Radius2 and Radius3 hidden. The live radii turn clockwise by the
            // chosen count of steps (sum 20, Radius0 at 90, 5 slices: to 0). The remaining slices
            // take input again, and the unused month labels are disabled.
            if (m_index < 4)
            {
                Destroy(m_expression);
                m_hideLineList[m_index - 1].gameObject.SetActive(true);
                m_hideLineList[m_index - 1].transform.Find("Radius2").gameObject.SetActive(false);
                m_hideLineList[m_index - 1].transform.Find("Radius3").gameObject.SetActive(false);
                m_hideLineList[m_index - 1].transform.Find("Radius0").localEulerAngles = m_circle.transform.Find("Radius0").localEulerAngles;
                m_hideLineList[m_index - 1].transform.Find("Radius1").localEulerAngles = m_circle.transform.Find("Radius1").localEulerAngles;
                m_duringAnimation = false;
                m_controlRedo = false;

                float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
                m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(m_choiceCircleList.Count) * (360f / m_sumNum) + m_tempAngel);
                m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(m_choiceCircleList.Count) * (360f / m_sumNum) + m_tempAngel);
                m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(m_choiceCircleList.Count) * (360f / m_sumNum) + m_tempAngel);

                for (int i=0;i<m_sectorList.Count;i++)
                {
                    m_sectorList[i].GetComponent<MeshCollider>().enabled = true;
                    m_sectorList[i].GetComponent<OnMouseAction>().enabled = true;
                }
                for(int i=0;i<m_monthList.Count;i++)
                {
                    m_monthList[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_monthList[i].GetComponent<OnMouseAction>().enabled = false;
                }
            }
            else
            {
                // The fourth match ends the test as correct.
                m_currentTestIsCorrect = true;
                Finish();
            }
        }
        else
        {
            // On a mismatch, the answer turns red and drops to y -4.95. The middle beacon is
            // placed 0.5 right of it, the left beacon at x -4.5, and Finish reports failure.
            m_expression.transform.Find("Answer1").GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo(m_expression.transform.Find("Answer1").gameObject, iTween.Hash("y", -4.95f
           , "time", 1, "EaseType", "linear")); yield return new WaitForSeconds(1);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_expression.transform.Find("Answer1").position.x + 0.5f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-4.5f, 0, 0);
            Finish();
        }
    }
}
