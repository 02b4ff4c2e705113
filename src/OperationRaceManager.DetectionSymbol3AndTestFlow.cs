/*
 * Runs one test of a puzzle about numbers and operators: it builds number and operator labels,
 * computes operation results, highlights symbols with a cloud animation, draws connecting lines,
 * and records pass or fail. DetectionSymbol3 reads the current test's three values from
 * m_listtopicgraph and starts the coroutine for their order; CloudPosition, MoveFactor and the
 * label builders then drive the visuals. PassTrouble and Failing both set m_duringAnimation and
 * m_currentTestIsCorrect and then call Finish, which advances m_currentTest only on success.
 * NewTest destroys everything the test created, clears the flags and rebuilds the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public partial class OperationRaceManager : SectionManager
{
    #region 符号找位置
    IEnumerator DetectionSymbol3()
    {
        // Each test uses three consecutive entries of m_listtopicgraph, so test 2 reads indices 6,
        // 7 and 8.
        int A = m_listtopicgraph[m_currentTest * 3];
        int B = m_listtopicgraph[m_currentTest * 3 + 1];
        int C = m_listtopicgraph[m_currentTest * 3 + 2];

        int sortA = m_listSymbolGraph1[0].GetComponent<SpriteRenderer>().sortingOrder;
        int sortB = m_listSymbolGraph1[1].GetComponent<SpriteRenderer>().sortingOrder;
        int sortC = m_listSymbolGraph1[2].GetComponent<SpriteRenderer>().sortingOrder;

        int time = 0;
        yield return new WaitForSeconds(0.1f);
        // At most one branch can hold, because each tests a strict order: for A=5, B=2, C=7 only C
        // > A > B is true, so only DetectionSymboGEF starts. If any two values are equal, no
        // branch holds and no coroutine starts.
        if (A > B && B > C)
        {
            StartCoroutine(DetectionSymboEFG());
        }
        if (A > C && C > B)
        {
            StartCoroutine(DetectionSymboEGF());
        }
        if (B > C && C > A)
        {
            StartCoroutine(DetectionSymboFGE());
        }
        if (B > A && A > C)
        {
            StartCoroutine(DetectionSymboFEG());
        }
        if (C > A && A > B)
        {
            StartCoroutine(DetectionSymboGEF());
        }
        if (C > B && B > A)
        {
            StartCoroutine(DetectionSymboGFE());
        }
    }

    void CloudPosition(int a, int b)
    {
        // Swaps the plain sprites at indices a and b for their second-list versions, drawn red and
        // at sorting order 10. The cloud starts at symbol a with zero scale, grows to full size
        // over 0.5 s and rises 1.3 units above the symbol over 0.6 s.
        m_duringAnimation = true;
        m_listSymbolGraph1[a].GetComponent<SpriteRenderer>().enabled = false;
        m_listSymbolGraph1[b].GetComponent<SpriteRenderer>().enabled = false;
        m_listSymbolGraph2[a].GetComponent<SpriteRenderer>().enabled = true;
        m_listSymbolGraph2[b].GetComponent<SpriteRenderer>().enabled = true;
        m_listSymbolGraph2[a].GetComponent<SpriteRenderer>().sortingOrder = 10;
        m_listSymbolGraph2[b].GetComponent<SpriteRenderer>().sortingOrder = 10;
        m_listSymbolGraph2[a].GetComponent<SpriteRenderer>().color = Color.red;
        m_listSymbolGraph2[b].GetComponent<SpriteRenderer>().color = Color.red;
        m_cloud.transform.position = m_listSymbolGraph1[a].transform.position;
        m_cloud.transform.localScale = new Vector2(0, 0);
        iTween.ScaleTo(m_cloud, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(m_cloud,iTween.Hash("x",m_listSymbolGraph1[a].transform.position.x,"y",
            m_listSymbolGraph1[a].transform.position.y+1.3f,"time",0.6f,"easetype",iTween.EaseType.linear));
    }
    #endregion
    void MoveFactor()
    {
        // Every label, symbol and object rises 2 units over 0.5 s; each target y is read from the
        // position at call time, so a call made mid-tween aims 2 units above wherever the object
        // is then.
        for (int i = 0; i < m_listTextH.Count;i++ )
        {
            iTween.MoveTo(m_listTextH[i].gameObject, iTween.Hash("y", m_listTextH[i].transform.position.y + 2, "time", 0.5f,"easetype",iTween.EaseType.linear));
        }
        for (int i = 0; i < m_listText.Count; i++)
        {
            iTween.MoveTo(m_listText[i].gameObject, iTween.Hash("y", m_listText[i].transform.position.y + 2, "time", 0.5f,"easetype",iTween.EaseType.linear));
        }
        for (int i = 0; i < m_listSymbolGraph1.Count; i++)
        {
            iTween.MoveTo(m_listSymbolGraph1[i].gameObject, iTween.Hash("y", m_listSymbolGraph1[i].transform.position.y + 2, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        for (int i = 0; i < m_listGameObj.Count; i++)
        {
            iTween.MoveTo(m_listGameObj[i].gameObject, iTween.Hash("y", m_listGameObj[i].transform.position.y + 2, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        // Unlike the lists above, m_direction goes to a fixed y: -0.3 below level 3, otherwise
        // 0.5.
        if(m_currentLevel <3)
        {
            iTween.MoveTo(m_direction, iTween.Hash("y", -0.3f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(m_direction, iTween.Hash("y", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
       
    }

    void InitTextNumber(string str, Vector2 vec2)
    {
        GameObject obj = Instantiate(m_text);
        // The label starts at zero scale, so it stays invisible until something scales it up.
        // Adding it to m_listTextH lets MoveFactor move it and NewTest destroy it.
        obj.transform.localScale = new Vector2(0, 0);
        obj.transform.position = vec2;
        obj.GetComponent<TextMesh>().fontSize = 60;
        obj.GetComponent<TextMesh>().text = str;
        m_listTextH.Add(obj);
    }
    void InitTextNumber1(int operatorCode, Vector2 vec2)
    {
        string str = string.Empty;

        GameObject obj = Instantiate(m_text);
        obj.transform.localScale = new Vector2(0, 0);
        obj.transform.position = vec2;
        obj.GetComponent<TextMesh>().fontSize = 60;
        // An unknown code leaves the text empty, but the label is still created and listed.
        switch (operatorCode)
        {
            case 1:
                str = "^";
                break;
            case 2:
                str = "×";
                break;
            case 3:
                str = "÷";
                break;
            case 4:
                str = "+";
                break;
            case 5:
                str = "-";
                break;
            default:
                break;
        }
        
        obj.GetComponent<TextMesh>().text = str;
        m_listTextH.Add(obj);
    }
    /// <summary>
    /// Operator codes match InitTextNumber1: 1 power, 2 multiply, 3 divide, 4 add, 5 subtract. For
    /// an unknown code, result is returned unchanged.
    /// </summary>
    int CountNumber(int left,int right,int operatorCode ,int result)
    {
        switch (operatorCode)
        {
            case 1:
                // The power is built by repeated multiplication, so 2 and 3 give 8, and any right
                // of zero or less gives 1.
                int num = 1;
                for (int i = 0; i < right;i++ )
                {
                    num = num * left;
                }
                result = num;
                break;
            case 2:
                result = left * right;
                break;
            case 3:
                // Division always puts the larger operand on top with integer division, so 3 and 7
                // give 7 / 3 = 2.
                if (left >= right)
                {
                    result = left / right;
                }
                else if (left < right)
                {
                    result = right / left;
                }
                break;
            case 4:
                result = left + right;
                break;
            case 5:
                result = left - right;
                // Subtraction also ignores order: 3 - 7 gives 4.
                result = Mathf.Abs(result);
                break;
            default:
                break;
        }
        return result;
    }

    void PassTrouble()
    {
        // Moving m_direction to (100, 100) puts it far from the play area instead of destroying
        // it.
        m_direction.transform.position = new Vector2(100, 100);
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    void Failing()
    {
        m_direction.transform.position = new Vector2(100, 100);
        // The middle beacon becomes a thin bar 0.1 wide and 12 tall, placed at x -4.73 below level
        // 3 or -6.56 from level 3 on.
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
        if(m_currentLevel <3)
        {
            p_beaconMiddle.transform.position = new Vector2(-4.73f, 0);
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector2(-6.56f,0);
        }
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    void InitAllfont()
    {
        // The font and its material are set together, since the MeshRenderer draws the TextMesh
        // glyphs with the font's material.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    protected override void NewTest()
    {
        // Everything the last test created is destroyed before BuildSectionUI runs, so the freshly
        // built objects are not removed. m_duringAnimation returns to false only here.
        DesstroyList(m_listPoint);
        DesstroyList(m_listWire);
        DesstroyList(m_listText);
        DesstroyList(m_listTextH);
        DesstroyList(m_listSymbolGraph1);
        DesstroyList(m_listSymbolGraph2);
        DesstroyList(m_listGameObj);
        DesstroyList(m_listGraph);
        enter1 = 0;
        enter2 = 0;
        enter3 = 0;
        enter4 = 0;
        enter5 = 0;
        enter6 = 0;
        
        m_down = false;
        m_bl = false;
        m_bl2 = false;
        m_bl3 = false;
        m_bl4 = false;
        m_bl5 = false;
        m_bl6 = false;
        m_bl7 = false;
        m_bl8 = false;
        

        Destroy(m_bj);
        Destroy(m_cloud);
        Destroy(m_tree);
        Destroy(m_point);
        Destroy(m_wire);
        Destroy(m_text);
        Destroy(m_symbol);
        Destroy(m_direction);

        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    void DesstroyList(List<GameObject> list)
    {
     
        for (int i = 0; i < list.Count;i++ )
        {
            // Destroy only marks each object; Clear then drops the list's references so they are
            // not reused.
            Destroy(list[i]);
        }
        list.Clear();
    }
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    void StartAnimation()
    {
    }
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // The float cast keeps the ratio from becoming integer division: after passing test 3
            // of 10, m_currentTest is 3 and the factor is 0.3. The increment comes first, so the
            // factor counts the test just passed.
            float statusBarFactor = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(statusBarFactor);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second before OnTestFinished.
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    #region 连线
    void drawBundleLines()
    {

        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);

        }
        ListLines.Clear();
        // One line per entry of m_listvecStop, paired with the same index of m_listvecStart, so
        // the start list needs at least as many points. Each line uses the same brown-orange
        // colour and 0.05 width.
        for (int i = 0; i < m_listvecStop.Count; i++)
        {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(194, 117, 52, 255));
            line.Draw();
            ListLines.Add(line);//储存连线
        }
        // The draw flag limits this to one change: the canvas named VectorCanvas is switched to
        // world space with sorting order 5 so the lines sort among the sprites.
        if (GameObject.Find("VectorCanvas") && !draw)//修改绘线层级
        {
            draw = true;
            GameObject canvasObject = GameObject.Find("VectorCanvas");
            canvasObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            canvasObject.GetComponent<Canvas>().sortingOrder = 5;//修改渲染模式

        }

    }
    #endregion 
}
