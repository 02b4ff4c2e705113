/*
 * Runs one counting test in a pie-chart section, from reset through scoring. NewTest clears every
 * per-test list and flag and rebuilds the UI. BuildObject lays out ten hidden, clickable slots for
 * one choice row. CreateNumMove tallies a finished row into that row's label, then builds the next
 * row or, after the last row, checks the summed total against m_sum for the current test. A
 * correct total starts MoveNum, which turns a row's number into that many clones spread under it
 * and hands them to the row's animation. A wrong total plays a rejection animation and calls
 * Finish. Rows are recognised by their object names "0" to "3".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


/// <summary>
/// 	1.按照给定的分数个数图示，填写对应的分数
/// 	2.由无果的部分和有果的部分组成
/// 	3.可以先说第一步，然后再说接下来的一步或几步，以便孩子能更好的理解题意
/// </summary>
public partial class PieChartFillDataManager : SectionManager
{

    #region constants

    #endregion constants

    #region variables


    #endregion variables

    #region coroutines

    /// <summary>
    /// Waits 0.1 s before clearing both flags, so input stays blocked for a short moment after the
    /// caller starts it.
    /// </summary>
    private IEnumerator ChangeCollider()
    {
        yield return new WaitForSeconds(0.1f);
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    #endregion coroutines

    #region new life :)

    /// <summary>
    /// Marking the test incorrect first makes NewTest also destroy the number objects in m_numList
    /// rather than only dropping them from the list.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    #endregion new life :)

    #region PieChart Init With Excel Data

    /// <summary>
    /// Rebuilds the current test from scratch, or the next one if m_currentTest was advanced, and
    /// ends by calling BuildSectionUI, so all lists and flags must be reset before that call.
    /// </summary>
    protected override void NewTest()
    {

        //将之前的全部删掉，进行重新渲染
        Destroy(m_circle);
        Destroy(m_showNum);
        Destroy(m_bg);
        Destroy(m_parent);
        Destroy(m_parent0);
        // After a correct test the number objects are kept in the scene, and only the list that
        // refers to them is cleared below.
        if (!m_currentTestIsCorrect)
        {
            for (int i = 0; i < m_numList.Count; i++)
            {
                Destroy(m_numList[i]);
            }
        }
        // Every per-test list is emptied here, so the build step always starts from empty
        // collections.
        m_butterflyList.Clear();
        m_choiceCircleList.Clear();
        m_circleList.Clear();
        m_hideCircleList.Clear();
        m_hideLineList.Clear();
        m_leafList.Clear();
        m_numList.Clear();

        m_umbrellaList.Clear();
        m_waterList.Clear();
        m_tempList.Clear();
        m_choiceList.Clear();
        m_tempCircleList.Clear();
        m_clickNum = 0;
        m_clickIndex = 0;
        m_tempSaveList.Clear();
        m_tempLineList.Clear();
        m_sumList.Clear();
        m_errorList.Clear();
        m_buttonList.Clear();

        //为判断node第二列老鼠动画是否执行的中间变量
        m_duringAnimation = false;

        //让第二个node的三个按钮隐藏
        m_controlRodo = false;
        m_moveIndex = 0;
        m_clickIndex = 0;
        m_index = 0;

        // Runs last, after all state is reset.
        BuildSectionUI();
    }

    #endregion PieChart Init With Excel Data

    #region CLICK RESPONSES

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    #endregion CLICK RESPONSES

    #region QUESTION LOGIC

    /// <summary>
    /// Scores the test from m_currentTestIsCorrect; success moves on to the next test before
    /// progress is computed.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Float division gives the bar fraction; for example, after test 3 of 10 it is 0.3.
            float progress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Gives the player one second to see the failure before the base class ends the test.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        base.OnTestFinished();
    }

    #endregion QUESTION LOGIC

    #region peiChart方法

    /// <summary>
    /// Collapses the objects counted in row m_para (name "1" leaf, "2" water, "3" butterfly) into a
    /// single number that flies into that row's Num label. Then it either builds the next row or,
    /// after the last row, checks the total. A row with any other name skips the tally and goes
    /// straight to that step.
    /// </summary>
    private IEnumerator CreateNumMove(int m_para = 1)
    {
        // Each branch hides the row's objects, spawns a number showing their count, flies it to
        // the row label and writes the count there; only the list and fallback button differ.
        if (m_choiceList[m_para].name == "1")
        {
            for (int k = 0; k < m_leafList.Count; k++)
            {
                m_leafList[k].SetActive(false);
            }
            m_sumNum = Instantiate(m_sumNumPrefab);
            m_sumNum.name = "LeafNum";
            m_sumNum.GetComponent<TextMesh>().text = m_leafList.Count.ToString();
            if (m_leafList.Count > 0)
            {
                // The number starts halfway between the first and last object in the row; for
                // example, x of -7.2 and -2.2 give -4.7, at the first object's height.
                m_sumNum.transform.position = new Vector3(
                                (m_leafList[m_leafList.Count - 1].transform.position.x - m_leafList[0].transform.position.x) * 0.5f + m_leafList[0].transform.position.x,
                                                                                        m_leafList[0].transform.position.y, 0);
            }
            else
            {
                // With no objects in the row, the number starts 0.5 to the right of the button
                // whose index matches this row, which BuildObject left active.
                m_sumNum.transform.position = m_buttonList[1].transform.position + new Vector3(0.5f, 0, 0);
            }
            iTween.MoveTo(m_sumNum, iTween.Hash("position", m_choiceList[m_para].transform.Find("Num").position, "time", 0.6f, "EaseType", "linear"));
            // Waiting 0.65 s lets the 0.6 s tween finish before the flying number is destroyed and
            // the label text is set.
            yield return new WaitForSeconds(0.65f);
            Destroy(m_sumNum);
            // The placeholder background under the label is hidden so the written count shows in
            // its place.
            m_choiceList[m_para].transform.Find("Num/Bg").gameObject.SetActive(false);
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text = m_leafList.Count.ToString();
        }
        else if (m_choiceList[m_para].name == "2")
        {
            for (int k = 0; k < m_waterList.Count; k++)
            {
                m_waterList[k].SetActive(false);
            }
            m_sumNum = Instantiate(m_sumNumPrefab);
            m_sumNum.name = "LeafNum";
            m_sumNum.GetComponent<TextMesh>().text = m_waterList.Count.ToString();
            if (m_waterList.Count > 0)
            {
                m_sumNum.transform.position = new Vector3(
                                (m_waterList[m_waterList.Count - 1].transform.position.x - m_waterList[0].transform.position.x) * 0.5f + m_waterList[0].transform.position.x,
                                                                                        m_waterList[0].transform.position.y, 0);
            }
            else
            {
                m_sumNum.transform.position = m_buttonList[2].transform.position + new Vector3(0.5f, 0, 0);
            }
            iTween.MoveTo(m_sumNum, iTween.Hash("position", m_choiceList[m_para].transform.Find("Num").position, "time", 0.6f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.65f);
            Destroy(m_sumNum);
            m_choiceList[m_para].transform.Find("Num/Bg").gameObject.SetActive(false);
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text = m_waterList.Count.ToString();
        }
        else if (m_choiceList[m_para].name == "3")
        {
            for (int k = 0; k < m_butterflyList.Count; k++)
            {
                m_butterflyList[k].SetActive(false);
            }
            m_sumNum = Instantiate(m_sumNumPrefab);
            m_sumNum.name = "LeafNum";
            m_sumNum.GetComponent<TextMesh>().text = m_butterflyList.Count.ToString();
            if (m_butterflyList.Count > 0)
            {
                m_sumNum.transform.position = new Vector3(
                                (m_butterflyList[m_butterflyList.Count - 1].transform.position.x - m_butterflyList[0].transform.position.x) * 0.5f + m_butterflyList[0].transform.position.x,
                                                                                        m_butterflyList[0].transform.position.y, 0);
            }
            else
            {

                m_sumNum.transform.position = m_buttonList[3].transform.position + new Vector3(0.5f, 0, 0);
            }
            iTween.MoveTo(m_sumNum, iTween.Hash("position", m_choiceList[m_para].transform.Find("Num").position, "time", 0.6f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.65f);
            Destroy(m_sumNum);
            m_choiceList[m_para].transform.Find("Num/Bg").gameObject.SetActive(false);
            m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text = m_butterflyList.Count.ToString();
        }
        // More rows remain, so the next row's slots are built and input is reopened by clearing
        // both flags.
        if (m_para + 1 < m_choiceList.Count)
        {
            BuildObject(m_para + 1);
            m_duringAnimation = false;
            m_controlRodo = false;
        }
        else
        {
            // After the last row, the player and left beacon are moved to fixed positions before
            // the total is judged.
            p_player.transform.position = new Vector3(-4.7f, -3.68f, 0);
            p_beaconLeft.transform.position = new Vector3(-10, 0, 0);
            int shownTotal = 0;
            if (m_umbrellaNum[m_currentTest] != 0)
            {
                // The shown total includes every row at or below the first non-zero starting
                // count. If umbrellaNum, leafNum and waterNum are all zero, shownTotal stays 0 and is
                // compared to m_sum as it is.
                shownTotal = m_butterflyList.Count + m_waterList.Count + m_leafList.Count + m_umbrellaNum[m_currentTest];
            }
            else if (m_leafNum[m_currentTest] != 0)
            {
                // For example, with no umbrellas, 2 starting leaves, 3 water and 4 butterflies
                // counted, shownTotal is 2 + 3 + 4 = 9.
                shownTotal = m_butterflyList.Count + m_waterList.Count + m_leafNum[m_currentTest];
            }
            else if (m_waterNum[m_currentTest] != 0)
            {
                shownTotal = m_butterflyList.Count + m_waterNum[m_currentTest];
            }
            // A match with the expected sum starts MoveNum on the row at m_moveIndex; MoveNum
            // advances that index itself.
            if (shownTotal == m_sum[m_currentTest])
            {
                StartCoroutine(MoveNum(m_moveIndex));
            }
            else
            {
                // On a mismatch, the wrong total is shown in the Sum label, which is then animated
                // to reject it.
                m_parent.transform.Find("Sum/Num").GetComponent<TextMesh>().text = shownTotal.ToString();
                yield return new WaitForSeconds(0.5f);
                // Moves the total to 0.5 left of the first number object's Num1 child and scales
                // it to 1 over 0.8 s.
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", m_numList[0].transform.Find("Num1").position.x - 0.5f, "y", m_numList[0].transform.Find("Num1").position.y, "time", 0.8f, "EaseType", "linear"));
                iTween.ScaleTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.85f);
                // These two moves nudge the number 0.25 right and back, a short shake before it
                // turns red.
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", m_numList[0].transform.Find("Num1").position.x - 0.25f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("x", m_numList[0].transform.Find("Num1").position.x - 0.5f, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.51f);
                // The number turns red and drops to y = -5, off the bottom, before the test is
                // scored.
                m_parent.transform.Find("Sum/Num").GetComponent<TextMesh>().color = Color.red;
                iTween.MoveTo(m_parent.transform.Find("Sum/Num").gameObject, iTween.Hash("y", -5, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.8f);
                // The flag must be false before Finish so that the failure branch runs; the
                // beacons are set to the dropped number's column first.
                m_currentTestIsCorrect = false;
                p_beaconMiddle.transform.position = new Vector3(m_parent.transform.Find("Sum/Num").position.x + 0.5f, 0, 0);
                p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
                Finish();
            }
        }
    }

    /// <summary>
    /// 创建可选择的物体
    /// </summary>
    /// <param name="m_para">可选择物体在列表中的索引</param>
    private void BuildObject(int m_para = 1)
    {

        // The spacing below reads the width and height of child "2" of m_choiceObjPrefab, so this
        // scale is set before any slot is placed.
        m_choiceObjPrefab.transform.Find("2").localScale = new Vector3(0.8f, 0.8f, 1);

        for (int i = 0; i < 10; i++)
        {
            m_choiceObj = Instantiate(m_choiceList[m_para]);
            m_choiceObj.name = i.ToString();
            m_choiceObj.transform.Find("Num").gameObject.SetActive(false);
            m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
            //临时文字的父物体，设置子物体的显隐，不隐藏父类，以便父类上挂脚本的执行
            m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
            m_choiceObj.GetComponent<BoxCollider2D>().enabled = true;
            m_choiceObj.GetComponent<OnMouseAction>().enabled = true;

            // Slot i goes to column i mod 5 at x = -7.2 + column × (width + 0.25); for example,
            // with a width of 1, column 3 sits at -3.45. The top row is at y 3, and the bottom row
            // is one height plus 0.2 lower.
            if (i < 5)
            {
                //控制半边叶子的碰撞体尺寸
                if (i == 0)
                {
                    // The end slots of each row get a narrower collider, 0.85 wide, shifted 0.05
                    // toward the inside, while inner slots get the full width of 1.
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0);
                }
                else if (i == 4)
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0);
                }
                else
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset
                   = new Vector3(0, 0);
                }
                //为了保证叶子碰撞体位置的正确
                m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 3, 0);
            }
            else
            {
                //控制半边叶子的碰撞体尺寸
                if (i - 5 == 0)
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0);
                }
                else if (i - 5 == 4)
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0);
                }
                else
                {
                    m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1, 0.72f);
                    m_choiceObj.GetComponent<BoxCollider2D>().offset
                   = new Vector3(0, 0);
                }
                //为了保证叶子碰撞体位置的正确
                m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 3 - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.2f, 0);
            }

            // Parenting to m_bg means the slots are destroyed along with m_bg in NewTest.
            m_choiceObj.transform.SetParent(m_bg.transform);

            // A row name other than "1" to "3" keeps no slot in any list, though the slots are
            // still created.
            if (m_choiceList[m_para].name == "1")
            {
                m_leafList.Add(m_choiceObj);
            }
            else if (m_choiceList[m_para].name == "2")
            {
                m_waterList.Add(m_choiceObj);
            }
            else if (m_choiceList[m_para].name == "3")
            {
                m_butterflyList.Add(m_choiceObj);
            }


            // The buttons are made once per row, when the first slot exists, so they can take its
            // y.
            if (i == 0)
            {
                m_buttonList.Clear();
                for (int j = 0; j < 4; j++)
                {
                    m_button = Instantiate(m_buttonPrefab);
                    m_button.name = j.ToString();
                    m_button.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    // All four buttons share one spot, at x = -7.75 level with the first slot row,
                    // so only the active one is seen.
                    m_button.transform.position = new Vector3(-7.75f, m_choiceObj.transform.position.y, 0);
                    m_button.transform.SetParent(m_bg.transform);
                    m_buttonList.Add(m_button);
                    // The row name must parse as an integer; only the button whose index equals it
                    // stays active.
                    if (j != int.Parse(m_choiceList[m_para].name))
                    {
                        m_button.SetActive(false);
                    }
                }
            }

        }

    }



    /// <summary>
    /// Turns the number under row rowIndex into that many clones of the row object, spread out
    /// centred under it. It then moves the clones into the row's list and, when m_currentLevel is
    /// above 0, starts that row's animation.
    /// </summary>
    private IEnumerator MoveNum(int rowIndex)
    {
        // The index is advanced at the start, so a later call that passes m_moveIndex targets the
        // next row.
        m_moveIndex++;
        //生成数字
        m_number = Instantiate(m_numberPrefab);
        //选择物体下方被选中物体的类别数字
        m_number.GetComponent<TextMesh>().text = m_choiceList[rowIndex].transform.Find("Num").GetComponent<TextMesh>().text;
        // The spawned number starts on the label, which is then emptied so the value seems to lift
        // off it.
        m_number.transform.position = m_choiceList[rowIndex].transform.Find("Num").position;
        //被选中物体的类别数量消失
        m_choiceList[rowIndex].transform.Find("Num").GetComponent<TextMesh>().text = string.Empty;
        //数字下落
        iTween.MoveTo(m_number, iTween.Hash("x", -6f, "y", 4.2f, "time", 0.5f, "EaseType", "linear"));
        // Each wait matches its tween, 0.5 s for the number's move to (-6, 4.2) and 0.55 s for the
        // row's rise to y 3, so each step finishes before the next.
        yield return new WaitForSeconds(0.5f);
        //物体上边
        iTween.MoveTo(m_choiceList[rowIndex], iTween.Hash("y", 3f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);
        GameObject m_tempObj = null;
        // The clone count is parsed from the number's text; for example, "4" makes four clones,
        // and an empty or non-numeric text makes int.Parse throw.
        for (int i = 0; i < int.Parse(m_number.GetComponent<TextMesh>().text); i++)
        {
            m_tempObj = Instantiate(m_choiceList[rowIndex]);
            m_tempObj.name = i.ToString();
            m_tempObj.transform.SetParent(m_parent.transform);
            // All clones start on the row object's position; the spread below fans them out from
            // there.
            m_tempObj.transform.position = m_choiceList[rowIndex].transform.position;
            m_tempList.Add(m_tempObj);
        }

        //隐藏列表c
        m_choiceList[rowIndex].SetActive(false);
        // Lines are paired by index, with each clone as a start and the number as the shared end,
        // for as long as m_isDrawLine stays true.
        m_isDrawLine = true;
        for (int i = 0; i < m_tempList.Count; i++)
        {
            m_lineStartPos.Add(m_tempList[i]);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_number);
        }

        //起始位置大于层级关系（）
        //下降的物体保持相同的距离，偶数和奇数
        yield return new WaitForSeconds(0.3f);
        if (m_tempList.Count % 2 == 0)
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                // Each clone moves by (width + 0.05) × (count − 1 − 2i) / 2 to the left. With
                // three clones of width 1, they land at x − 1.05, x and x + 1.05; with two, at x −
                // 0.525 and x + 0.525.
                iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_tempList[i].transform.position.x - (m_tempList[i].transform.GetComponent<Renderer>().bounds.size.x + 0.05f) * (m_tempList.Count - 1 - i * 2) / 2,
                                                     "time", 0.35f, "EaseType", "linear"));
            }
        }
        else
        {
            for (int i = 0; i < m_tempList.Count; i++)
            {
                // The same centering is used for odd counts, so the middle clone stays in place.
                iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_tempList[i].transform.position.x - (m_tempList[i].transform.GetComponent<Renderer>().bounds.size.x + 0.05f) * (m_tempList.Count - 1 - i * 2) / 2,
                                                     "time", 0.35f, "EaseType", "linear"));
            }
        }
        // Waiting 0.5 s covers the 0.35 s spread before the lines and the number are removed.
        yield return new WaitForSeconds(0.5f);
        //清除线的相关参数
        m_isDrawLine = false;
        Destroy(m_number);
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        //进行物体的判定，做对应的事情
        if (m_choiceList[rowIndex].name == "3")
        {
            // The row's list is replaced by the clones, so later counting and animation work on
            // these objects.
            m_butterflyList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_butterflyList.Add(m_tempList[i]);
            }
            // m_tempList is emptied so the next row's call starts with no leftover clones.
            m_tempList.Clear();
            //判断按钮是否可控制
            //这样保证排除掉那两个计数为0的情况
            if (m_currentLevel > 0)
            {
                //判断是否是第三列node
                StartCoroutine(ButterAnimation());
            }
        }
        else if (m_choiceList[rowIndex].name == "1")
        {
            // The leaf row follows the same handover as the butterfly row, with its own animation.
            m_leafList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_leafList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            //判断是否是第三列node
            if (m_currentLevel > 0)
            {
                //判断是否是第三列node
                StartCoroutine(LeafAnimation());
            }
        }
        else if (m_choiceList[rowIndex].name == "0")
        {
            // Row "0" has no branch in BuildObject or CreateNumMove, but its clones are still kept
            // here in m_umbrellaList.
            m_umbrellaList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_umbrellaList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            //判断是否是第三列node
            if (m_currentLevel > 0)
            {
                //判断是否是第三列node

                StartCoroutine(UmbrellaAnimation());
            }
        }
        else if (m_choiceList[rowIndex].name == "2")
        {
            // The water row follows the same handover, and here too the animation is started only
            // when m_currentLevel is above 0.
            m_waterList.Clear();
            for (int i = 0; i < m_tempList.Count; i++)
            {
                m_waterList.Add(m_tempList[i]);
            }
            m_tempList.Clear();
            //判断是否是第三列node
            if (m_currentLevel > 0)
            {
                //判断是否是第三列node

                StartCoroutine(WaterAnimation());
            }
        }
    }

    #endregion

}
