/*
 * Animates thousand-squares through a chain of coroutines. Yellow hundred-squares rise out of a
 * block, spread out with guide lines and slide into a row on the left. Brown thousand-squares,
 * bars and small squares are then either built from the number display or used as they are, turned
 * through three sprite frames, and finally every thousand-square is slid into the right balloon.
 * The order is CreateThousandYellowSquare, MoveThousandYellowSquare, optionally
 * BuildBrownSquareAndBar, then RotateBrownSquare, LastMove (started by an iTween oncomplete
 * callback) and MoveBarAnimation. m_tempList carries the chosen yellow squares from the first
 * coroutine into the second, and sorting orders are rewritten at each step so moving pieces draw
 * over the pieces they pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class BuildingBlocksTo1000Manager : SectionManager
{
    /// <summary>
    /// Shows hundredsCount yellow hundred-squares coming out of the "Hundred" block of
    /// m_tenAndOne, with lines drawn while they spread out. Then it chains to
    /// MoveThousandYellowSquare. hundredsCount must not exceed m_yellowThousandSquareList.Count.
    /// </summary>
    IEnumerator CreateThousandYellowSquare(int hundredsCount)
    {
        //十个方块隐藏 表示合体的方块
        iTween.MoveTo(m_tenAndOne.transform.Find("Hundred").gameObject, iTween.Hash("y", -0.2f, "time", 0.5f, "EaseType", "linear"));
        // The wait is 0.01 s longer than the 0.5 s tween, so the Hundred block has reached its
        // lowered y before the squares are placed over it.
        yield return new WaitForSeconds(0.51f);

        // Only the first hundredsCount squares are kept. They go through m_tempList, the list is
        // cleared and refilled from it, so any squares past hundredsCount drop out of
        // m_yellowThousandSquareList.
        for (int i = 0; i < hundredsCount; i++)
        {
            // m_tempList is left filled when this coroutine ends, because MoveThousandYellowSquare
            // reads the same squares from it and only then clears it.
            m_tempList.Add(m_yellowThousandSquareList[i]);
        }
        m_yellowThousandSquareList.Clear();

        for (int i = 0; i < m_tempList.Count; i++)
        {
            m_yellowThousandSquareList.Add(m_tempList[i]);
            m_tempList[i].SetActive(true);
            // Every square starts stacked on one spot: the Hundred block's x plus half the
            // prefab's rendered width minus half m_squareWidth, at y 2.75. Example: prefab width
            // 1.0 and m_squareWidth 0.4 give Hundred.x + 0.3.
            m_tempList[i]
                .transform
                .position = new Vector3(
                    m_tenAndOne.transform.Find("Hundred").position.x
                    + 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x
                    - 0.5f * m_squareWidth
                    //因为产生的方块都是中心点 因此这样计算才能跟方块的左边对其
                    , 2.75f, 0);
        }

        for (int i = 0; i < hundredsCount; i++)
        {
            GameObject m_temp = new GameObject(i.ToString());
            //命名 ： 通过下面的“移动”方块找到坐标生成 用来画线
            m_temp.transform.position = new Vector3(
                m_tenAndOne.transform.Find("Hundred").position.x,
                m_tenAndOne.transform.Find("Hundred").position.y + 0.25f,
                0);
            m_lineStartPos.Add(m_temp);
        }

        for (int i = 0; i < hundredsCount; i++)
        {
            m_lineEndPos.Add(m_yellowThousandSquareList[i]);
        }
        // m_isDrawLine is raised only after m_lineStartPos and m_lineEndPos hold matching pairs,
        // and it is lowered again before the markers are destroyed and both lists are cleared.
        m_isDrawLine = true;

        Vector3[] m_movePos0 = new Vector3[hundredsCount];
        for (int i = 0; i < hundredsCount; i++)
        {
            // The spread is centred on the stacking x: offset = (i - (hundredsCount - 1) / 2) *
            // m_squareWidth. Example: hundredsCount 3 gives offsets -w, 0 and +w. hundredsCount 1
            // gives 0.
            m_movePos0[i] = new Vector3(m_tenAndOne.transform.Find("Hundred").position.x + 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x - 0.5f * m_squareWidth + i * m_squareWidth - 0.5f * hundredsCount * m_squareWidth + 0.5f * m_squareWidth,
                                        2.75f, 0);
        }
        // m_movePos0 has hundredsCount entries, so this loop relies on m_lineEndPos having started
        // this coroutine empty, the state the clears at the end of this coroutine leave it in.
        for (int i = 0; i < m_lineEndPos.Count; i++)
        {
            iTween.MoveTo(m_lineEndPos[i], iTween.Hash("position", m_movePos0[i], "time", 0.5f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.51f);

        m_isDrawLine = false;
        //删除十个方块
        m_tenAndOne.transform.Find("Hundred").gameObject.SetActive(false);
        // Only the marker objects made above are destroyed; the squares in m_lineEndPos are just
        // dropped from that list because they stay on screen.
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        //开始平移方块
        StartCoroutine(MoveThousandYellowSquare());

    }
    /// <summary>
    /// Layers the squares left in m_tempList, slides them into a row and then starts the brown
    /// stage chosen by m_currentLevel. Orders stack upward from the last thousand-square: yellow
    /// bars take the next values, then yellow squares in reverse list order go above the last bar,
    /// or above the thousand-square when there are no bars. Example: last thousand-square at 5 with
    /// two bars and three squares gives the bars 6 and 7, and squares 2, 1, 0 get 8, 9, 10.
    /// </summary>
    IEnumerator MoveThousandYellowSquare()
    {
        //层级：先小数轴条子的方块，方块，条子
        if (m_tempList.Count > 0)
        {
            for (int i = 0; i < m_yellowBarList.Count; i++)
            {
                ((m_yellowBarList[i].transform.Find("YellowBar")).GetComponent<SpriteRenderer>()).sortingOrder
                    = ((m_tempList[m_tempList.Count - 1].GetComponent<SpriteRenderer>()).sortingOrder + 1 + i);
            }
            if (m_yellowBarList.Count > 0)
            {

                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    ((m_yellowSquareList[m_yellowSquareList.Count - 1 - i].GetComponent<SpriteRenderer>()).sortingOrder)
                        = (((m_yellowBarList[m_yellowBarList.Count - 1].transform.Find("YellowBar")).GetComponent<SpriteRenderer>()).sortingOrder + 1 + i);
                }
            }
            else
            {
                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    ((m_yellowSquareList[m_yellowSquareList.Count - 1 - i].GetComponent<SpriteRenderer>()).sortingOrder)
                        = ((m_tempList[m_tempList.Count - 1].GetComponent<SpriteRenderer>()).sortingOrder + 1 + i);
                }
            }

        }
        // The list is rebuilt from m_tempList, so it ends up holding the same squares in the same
        // order as the ones being moved.
        m_yellowThousandSquareList.Clear();
        for (int i = 0; i < m_tempList.Count; i++)
        {
            m_yellowThousandSquareList.Add(m_tempList[i]);
            // Squares are placed right to left from the last one: it goes to x = -0.943 - w, and
            // each earlier one sits w - 0.005 further left, a slight overlap. Example with w = 1:
            // three squares land at -1.943, -2.938 and -3.933.
            iTween.MoveTo(m_tempList[m_tempList.Count - 1 - i], iTween.Hash("x", -0.943f - m_squareWidth - i * (m_squareWidth - 0.005f), "time", 0.5f, "EaseType", "linear"));
        }
        // There is no wait when nothing moved, so an empty m_tempList passes straight on to the
        // next stage.
        if (m_tempList.Count > 0)
        {
            yield return new WaitForSeconds(0.51f);
        }

        m_tempList.Clear();

        // Levels 0 and 1 go straight to the rotation, while levels 2 to 4 first build the brown
        // pieces from the number display; any other level starts no further coroutine here.
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            StartCoroutine(RotateBrownSquare());
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
        {
            StartCoroutine(BuildBrownSquareAndBar());

        }
    }
    //动画开始
    IEnumerator RotateBrownSquare()
    {
        // Plays a three-frame turn of the brown pieces, 0.095 s per frame, by enabling child 0, 1
        // or 2 under each sprite holder; the first frame also disables the holder's own
        // SpriteRenderer. Indexing [0] and [Count - 1] means the brown thousand list must be
        // non-empty whenever bars or squares exist, and the bar list must be non-empty whenever
        // squares exist.
        yield return new WaitForSeconds(0.5f);
        // Thousand-squares take orders 21, 22 and so on by index in the first two frames, and 26,
        // 27 and so on in the last frame.
        for (int i = 0; i < m_brownThousandSquareList.Count; i++)
        {
            (m_brownThousandSquareList[i]
                    .transform
                    .Find("Rotate")
                    .GetComponent<SpriteRenderer>()).enabled = false;
            (m_brownThousandSquareList[i].transform.Find("Rotate").Find("0")).gameObject.SetActive(true);
            (m_brownThousandSquareList[i].transform.Find("Rotate/0").GetComponent<SpriteRenderer>()).sortingOrder = (i + 1 + 20);
        }
        // Bars are layered against the first thousand-square. In frame 0 they sit above it, the
        // last bar lowest at its order + 1 and the first bar highest. In frames 1 and 2 they sit
        // below it, the first bar at its order - 1 and each later bar one lower.
        for (int i = 0; i < m_brownBarList.Count; i++)
        {
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar")
                    .GetComponent<SpriteRenderer>()).enabled = false;
            (m_brownBarList[i].transform.Find("BrownBar").Find("0")).gameObject.SetActive(true);
            (m_brownBarList[m_brownBarList.Count - 1 - i]
                    .transform
                    .Find("BrownBar")
                    .Find("0")
                    .GetComponent<SpriteRenderer>())
                .sortingOrder = ((
                m_brownThousandSquareList[0]
                    .transform
                    .Find("Rotate")
                    .Find("0")
                    .GetComponent<SpriteRenderer>())
                    .sortingOrder + 1 + i);
        }
        // In every frame the small squares sit below the last bar: square Count - 1 gets that
        // bar's order - 1, square Count - 2 gets - 2, and so on. Example: in frame 0 with one bar,
        // the bar gets 22, so two squares get 21 and 20.
        for (int i = 0; i < m_brownSquareList.Count; i++)
        {
            (m_brownSquareList[i]
                    .transform
                    .Find("BrownSquare")
                    .GetComponent<SpriteRenderer>()).enabled = false;
            (m_brownSquareList[i].transform.Find("BrownSquare/0").gameObject).SetActive(true);
            (m_brownSquareList[m_brownSquareList.Count - 1 - i]
                    .transform
                    .Find("BrownSquare/0")
                    .GetComponent<SpriteRenderer>()).sortingOrder = ((m_brownBarList[m_brownBarList.Count - 1]
                    .transform
                    .Find("BrownBar/0")
                    .GetComponent<SpriteRenderer>())
                    .sortingOrder - 1 - i);

            // Square i's frame sprite goes to marker i under the first thousand-square's frame,
            // lowered by one m_barHeight per bar so the squares sit under the bar stack. Example:
            // 3 bars with m_barHeight 0.1 put it 0.3 below the marker. A marker named by each
            // square's index must exist.
            m_brownSquareList[i]
                .transform
                .Find("BrownSquare/0")
                .position = m_brownThousandSquareList[0]
                .transform
                .Find("Rotate/0/SquarePos")
                .Find(i.ToString()).position - new Vector3(0, m_brownBarList.Count * m_barHeight, 0);
        }

        // Each frame stays visible for 0.095 s before the next one replaces it.
        yield return new WaitForSeconds(0.095f);


        for (int i = 0; i < m_brownThousandSquareList.Count; i++)
        {
            (m_brownThousandSquareList[i].transform.Find("Rotate/0")).gameObject.SetActive(false);
            (m_brownThousandSquareList[i].transform.Find("Rotate/1")).gameObject.SetActive(true);
            (m_brownThousandSquareList[i].transform.Find("Rotate/1").GetComponent<SpriteRenderer>()).sortingOrder = (i + 1 + 20);
        }
        for (int i = 0; i < m_brownBarList.Count; i++)
        {
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar/0")).gameObject.SetActive(false);
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar/1")).gameObject.SetActive(true);
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar/1")
                    .GetComponent<SpriteRenderer>())
                .sortingOrder = ((
                m_brownThousandSquareList[0]
                    .transform
                    .Find("Rotate/1")
                    .GetComponent<SpriteRenderer>())
                    .sortingOrder - 1 - i);
        }
        for (int i = 0; i < m_brownSquareList.Count; i++)
        {
            (m_brownSquareList[i]
                    .transform
                    .Find("BrownSquare/0")).gameObject.SetActive(false);
            (m_brownSquareList[i]
                    .transform
                    .Find("BrownSquare/1")).gameObject.SetActive(true);
            (m_brownSquareList[m_brownSquareList.Count - 1 - i]
                    .transform
                    .Find("BrownSquare/1")
                    .GetComponent<SpriteRenderer>()).sortingOrder = ((m_brownBarList[m_brownBarList.Count - 1]
                    .transform
                    .Find("BrownBar/1")
                    .GetComponent<SpriteRenderer>())
                    .sortingOrder - 1 - i);
            // Positions are read again from frame 1's own SquarePos markers, so each frame can
            // place the small squares differently as the pieces turn.
            m_brownSquareList[i]
                .transform
                .Find("BrownSquare/1")
                .position = m_brownThousandSquareList[0]
                .transform
                .Find("Rotate/1/SquarePos")
                .Find(i.ToString()).position - new Vector3(0, m_brownBarList.Count * m_barHeight, 0);
        }

        yield return new WaitForSeconds(0.095f);


        // The last frame raises the thousand-squares to 26 and up, five above their orders in the
        // earlier frames.
        for (int i = 0; i < m_brownThousandSquareList.Count; i++)
        {
            (m_brownThousandSquareList[i].transform.Find("Rotate/1")).gameObject.SetActive(false);
            (m_brownThousandSquareList[i].transform.Find("Rotate/2")).gameObject.SetActive(true);
            (m_brownThousandSquareList[i].transform.Find("Rotate/2").GetComponent<SpriteRenderer>()).sortingOrder = ((i + 1 + 25));
        }
        for (int i = 0; i < m_brownBarList.Count; i++)
        {
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar/1")).gameObject.SetActive(false);
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar/2")).gameObject.SetActive(true);
            (m_brownBarList[i]
                    .transform
                    .Find("BrownBar/2")
                    .GetComponent<SpriteRenderer>()).sortingOrder = ((m_brownThousandSquareList[0]
                    .transform
                    .Find("Rotate/2")
                    .GetComponent<SpriteRenderer>())
                    .sortingOrder - 1 - i);
        }
        for (int i = 0; i < m_brownSquareList.Count; i++)
        {
            (m_brownSquareList[i]
                    .transform
                    .Find("BrownSquare/1")).gameObject.SetActive(false);
            (m_brownSquareList[i]
                    .transform
                    .Find("BrownSquare/2")).gameObject.SetActive(true);
            (m_brownSquareList[m_brownSquareList.Count - 1 - i].transform.Find("BrownSquare/2").
                GetComponent<SpriteRenderer>()).sortingOrder = (((m_brownBarList[m_brownBarList.Count - 1]
                    .transform
                    .Find("BrownBar/2")
                    .GetComponent<SpriteRenderer>()))
                    .sortingOrder - 1 - i);
            m_brownSquareList[i]
                .transform
                .Find("BrownSquare/2")
                .position = m_brownThousandSquareList[0]
                .transform
                .Find("Rotate/2/SquarePos")
                .Find(i.ToString()).position - new Vector3(0, m_brownBarList.Count * m_barHeight, 0);
        }

        // Fading m_plus to alpha 0 calls LastMove on this gameObject as iTween's oncomplete
        // callback, so the final move starts only after the 0.5 s fade; m_sepLine fades at the
        // same time with no callback.
        iTween.ColorTo(m_plus, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "LastMove", "oncompletetarget", gameObject));
        iTween.ColorTo(m_sepLine, iTween.Hash("a", 0, "time", 0.5f));
    }

    /// <summary>
    /// Turns the number display into brown pieces one digit at a time, hundreds, then tens, then
    /// ones. For each, it writes the place value into the child text, dims the parent text to
    /// half-alpha black, drops the child 0.5, flies it onto the pieces, then hides it and shows
    /// those pieces. The first element of each brown list sets a target, so all three lists must be
    /// non-empty.
    /// </summary>
    IEnumerator BuildBrownSquareAndBar()
    {
        //所有的方块进行棕色的标记 
        if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            (m_addNum.transform.Find("Equal")).gameObject.SetActive(false);
            (m_addNum.transform.Find("Last")).gameObject.SetActive(false);
            //为了排除节约时间的时步 先让他们消失 执行动作
            yield return new WaitForSeconds(0.3f);
        }

        (m_addNum.transform.Find("Num/Hundred/Hundred").GetComponent<TextMesh>()).text = ((m_brownThousandSquareNum[m_currentTest]) * 100).ToString();
        (m_addNum.transform.Find("Num/Hundred").GetComponent<TextMesh>()).color = new Vector4(0, 0, 0, 0.5f);
        // The hundreds text holds m_brownThousandSquareNum[m_currentTest] times 100, so a count of
        // 3 shows 300. The drop is taken from the text's y at the moment the tween is built.
        iTween.MoveTo(m_addNum.transform.Find("Num/Hundred/Hundred").gameObject, iTween.Hash("y", m_addNum.transform.Find("Num/Hundred/Hundred").position.y - 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The hundreds number flies to the first thousand-square's y, and to its x shifted right
        // by 0.2 × count × (w - 0.005). Example: 4 squares with w = 1 shift it 0.796 to the right.
        iTween.MoveTo(m_addNum.transform.Find("Num/Hundred/Hundred").gameObject, iTween.Hash("x", m_brownThousandSquareList[0].transform.position.x + 0.2f * m_brownThousandSquareList.Count * (m_squareWidth - 0.005f), "y", m_brownThousandSquareList[0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
        // 0.55 s outlasts the 0.5 s tween, so the text has landed before it is swapped for the
        // pieces.
        yield return new WaitForSeconds(0.55f);

        m_addNum.transform.Find("Num/Hundred/Hundred").gameObject.SetActive(false);
        for (int i = 0; i < m_brownThousandSquareList.Count; i++)
        {
            m_brownThousandSquareList[i].SetActive(true);
        }

        // The tens text holds m_brownBarNum times 10, so 2 bars show 20.
        m_addNum.transform.Find("Num/Ten/Ten").GetComponent<TextMesh>().text = ((m_brownBarNum[m_currentTest]) * 10).ToString();
        m_addNum.transform.Find("Num/Ten").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
        iTween.MoveTo(m_addNum.transform.Find("Num/Ten/Ten").gameObject, iTween.Hash("y", m_addNum.transform.Find("Num/Ten/Ten").position.y - 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The tens number goes to the first bar's x and halfway between the y of the first and
        // last bars; with a single bar that is the bar's own y.
        iTween.MoveTo(m_addNum.transform.Find("Num/Ten/Ten").gameObject, iTween.Hash("x", m_brownBarList[0].transform.position.x, "y", (m_brownBarList[m_brownBarList.Count - 1].transform.position.y - m_brownBarList[0].transform.position.y) * 0.5f + m_brownBarList[0].transform.position.y, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);

        m_addNum.transform.Find("Num/Ten/Ten").gameObject.SetActive(false);
        for (int i = 0; i < m_brownBarList.Count; i++)
        {
            m_brownBarList[i].SetActive(true);
        }

        m_addNum.transform.Find("Num/One/One").GetComponent<TextMesh>().text = m_brownSquareNum[m_currentTest].ToString();
        m_addNum.transform.Find("Num/One").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 0.5f);
        iTween.MoveTo(m_addNum.transform.Find("Num/One/One").gameObject, iTween.Hash("y", m_addNum.transform.Find("Num/One/One").position.y - 0.5f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        // The ones number goes to the midpoint between the first and last small squares, 0.25
        // lower. Its wait is 0.5 s, equal to the tween time, unlike the 0.55 s waits of the other
        // two flights.
        iTween.MoveTo(m_addNum.transform.Find("Num/One/One").gameObject, iTween.Hash("x", (m_brownSquareList[m_brownSquareList.Count - 1].transform.position.x - m_brownSquareList[0].transform.position.x) * 0.5f + m_brownSquareList[0].transform.position.x, "y", (m_brownSquareList[m_brownSquareList.Count - 1].transform.position.y - m_brownSquareList[0].transform.position.y) * 0.5f + m_brownSquareList[0].transform.position.y - 0.25f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);

        m_addNum.transform.Find("Num/One/One").gameObject.SetActive(false);
        for (int i = 0; i < m_brownSquareList.Count; i++)
        {
            m_brownSquareList[i].SetActive(true);
        }

        yield return new WaitForSeconds(0.3f);
        // The whole number display is hidden before the rotation starts.
        m_addNum.SetActive(false);
        StartCoroutine(RotateBrownSquare());
    }

    /// <summary>
    /// Moves every thousand-square into the right balloon as one row, parents them to it and then
    /// starts MoveBarAnimation. Brown squares go first: the last one lands on the balloon's
    /// ThousandSquare/Pos and each earlier one sits w - 0.005 further left. Yellow squares then
    /// rise to that y and continue the row leftward.
    /// </summary>
    IEnumerator LastMove()
    {
        ((m_rightBalloon.transform.Find("ThousandSquare")).GetComponent<SpriteRenderer>()).sortingOrder = 38;
        ((m_rightBalloon.transform.Find("ThousandLine/2")).GetComponent<SpriteRenderer>()).sortingOrder = 38;
        ((m_rightBalloon.transform.Find("ThousandLine/1")).GetComponent<SpriteRenderer>()).sortingOrder = 38;
        // The balloon's square and line sprites are set to order 38 and its ThousandNum is hidden
        // before any square moves in.
        m_rightBalloon.transform.Find("ThousandNum").gameObject.SetActive(false);

        for (int i = 0; i < m_brownThousandSquareList.Count; i++)
        {
            // Example with w = 1 and three brown squares: the last lands at Pos.x, the middle one
            // at Pos.x - 0.995 and the first at Pos.x - 1.99.
            iTween.MoveTo(m_brownThousandSquareList[m_brownThousandSquareList.Count - 1 - i], iTween.Hash("x",
                                                                                                          m_rightBalloon
                .transform
                                                                                              .Find("ThousandSquare")
                .Find("Pos")
                                                                                              .position
                .x
                                                                                              - i * (m_squareWidth - 0.005f), "y",
                                                                                               m_rightBalloon
                                                                                              .transform
                                                                                              .Find("ThousandSquare")
                                                                                              .Find("Pos")
                                                                                              .position
                .y
                                                                                              , "time", 1f, "EaseType", "linear"));
        }
        // The 1.05 s wait is skipped when there are no brown squares.
        if (m_brownThousandSquareList.Count > 0)
        {
            yield return new WaitForSeconds(1.05f);
        }

        // The total of brown and yellow squares picks one of three branches. The branches for
        // exactly 9 and for fewer than 9 run the same steps, while a total above 9 moves only
        // enough yellow squares to make ten.
        if ((m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count) == 9)
        {
            //上跳 这样就不会被挡着了 然后平移
            for (int i = 0; i < m_yellowThousandSquareList.Count; i++)
            {
                // Yellow squares are set below the first brown square's last frame, in reverse
                // order: the last yellow at that order - 1, the one before it at - 2, so they pass
                // under the brown row.
                m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = (m_brownThousandSquareList[0]
                    .transform
                    .Find("Rotate/2")
                    .GetComponent<SpriteRenderer>()).sortingOrder - 1 - i;

                // The yellow squares first rise straight up to the row's y, and only after the
                // wait do they slide sideways.
                iTween.MoveTo(m_yellowThousandSquareList[i], iTween.Hash("y", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos").position.y, "time", 0.5f, "EaseType", "linear"));
                //0.5f 高度再来相连接！
            }
            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_yellowThousandSquareList.Count; i++)
            {
                // Yellow squares continue the row after the brown ones, with the last yellow
                // taking slot brownCount. Example: 2 brown squares and w = 1 put it at Pos.x -
                // 1.99, and each earlier yellow 0.995 further left.
                iTween.MoveTo(m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1 - i], iTween.Hash("x",
                                                                                                              m_rightBalloon
                    .transform
                                                                                                  .Find("ThousandSquare")
                    .Find("Pos")
                                                                                                  .position
                    .x
                                                                                                  - (i + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "time", 1f, "EaseType", "linear"));
            }
            if (m_yellowThousandSquareList.Count > 0)
            {
                yield return new WaitForSeconds(1.05f);
            }

            for (int i = 0; i < m_yellowThousandSquareList.Count; i++)
            {
                // Parenting to m_rightBalloon makes these squares follow the balloon's transform
                // from here on.
                m_yellowThousandSquareList[i].transform.SetParent(m_rightBalloon.transform);
            }
            for (int i = 0; i < m_brownThousandSquareList.Count; i++)
            {
                m_brownThousandSquareList[i].transform.SetParent(m_rightBalloon.transform);
            }
            StartCoroutine(MoveBarAnimation());
        }
        else if ((m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count) > 9)
        {
            // Brown bars get fixed orders 35, 34 and so on by index, and the small squares go
            // below the last bar in the same way as in RotateBrownSquare.
            if (m_brownBarList.Count > 0)
            {
                for (int i = 0; i < m_brownBarList.Count; i++)
                {
                    m_brownBarList[i]
                        .transform.Find("BrownBar/2")
                        .GetComponent<SpriteRenderer>()
                        .sortingOrder = 35 - i;
                }
            }

            // This loop indexes the last bar, so at least one bar must exist whenever small
            // squares exist, even though the bar loop above is guarded.
            for (int i = 0; i < m_brownSquareList.Count; i++)
            {
                m_brownSquareList[m_brownSquareList.Count - 1 - i]
                    .transform.Find("BrownSquare/2")
                    .GetComponent<SpriteRenderer>()
                    .sortingOrder = (m_brownBarList[m_brownBarList.Count - 1]
                    .transform.Find("BrownBar/2")
                    .GetComponent<SpriteRenderer>())
                                        .sortingOrder - 1 - i;
            }


            // Only yellow squares from index total - 10 to the end move. Example: 4 brown and 8
            // yellow give a total of 12 and a start index of 2, so yellow 2 to 7, six squares,
            // join the four brown ones to make ten, and yellow 0 and 1 stay put.
            for (int i = (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10); i < m_yellowThousandSquareList.Count; i++)
            {
                iTween.MoveTo(m_yellowThousandSquareList[i], iTween.Hash("y", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos").position.y, "time", 0.5f, "EaseType", "linear"));
                //0.5f 高度再来相连接！
            }
            yield return new WaitForSeconds(0.55f);

            // With k = i - start counting from 0, this loop visits yellow Count - 1 down to start,
            // the same squares that rose, and places each in slot brownCount + k. In this branch
            // the sorting orders are set after the rise, not before it.
            for (int i = m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10; i < m_yellowThousandSquareList.Count; i++)
            {
                m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1 - (i - (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10))].GetComponent<SpriteRenderer>().sortingOrder = (m_brownThousandSquareList[0]
                    .transform
                    .Find("Rotate/2")
                    .GetComponent<SpriteRenderer>()).sortingOrder - 1 - (i - (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10));

                iTween.MoveTo(m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1 - (i - (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10))], iTween.Hash("x",
                                                                                                                                                                                     m_rightBalloon
                    .transform
                                                                                                                                                                         .Find("ThousandSquare")
                    .Find("Pos")
                                                                                                                                                                         .position
                    .x
                                                                                                                                                                         - (i - (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10) + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "time", 1f, "EaseType", "linear"));
            }
            if (m_yellowThousandSquareList.Count > 0)
            {
                yield return new WaitForSeconds(1.05f);
            }

            // Only the squares that moved are reparented; yellow squares before the start index
            // keep their place and their parent.
            for (int i = (m_brownThousandSquareList.Count + m_yellowThousandSquareList.Count - 10); i < m_yellowThousandSquareList.Count; i++)
            {
                m_yellowThousandSquareList[i].transform.SetParent(m_rightBalloon.transform);
            }
            for (int i = 0; i < m_brownThousandSquareList.Count; i++)
            {
                m_brownThousandSquareList[i].transform.SetParent(m_rightBalloon.transform);
            }
            StartCoroutine(MoveBarAnimation());
        }
        else
        {
            //堆叠
            for (int i = 0; i < m_yellowThousandSquareList.Count; i++)
            {
                // Same layering, rise and sideways slide as the branch for a total of exactly
                // nine, used here when the total is below nine.
                m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1 - i].GetComponent<SpriteRenderer>().sortingOrder = (m_brownThousandSquareList[0]
                    .transform
                    .Find("Rotate/2")
                    .GetComponent<SpriteRenderer>()).sortingOrder - 1 - i;

                iTween.MoveTo(m_yellowThousandSquareList[i], iTween.Hash("y", m_rightBalloon.transform.Find("ThousandSquare").Find("Pos").position.y, "time", 0.5f, "EaseType", "linear"));
                //0.5f 高度再来相连接！
            }
            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_yellowThousandSquareList.Count; i++)
            {
                iTween.MoveTo(m_yellowThousandSquareList[m_yellowThousandSquareList.Count - 1 - i], iTween.Hash("x",
                                                                                                              m_rightBalloon
                    .transform
                                                                                                  .Find("ThousandSquare")
                    .Find("Pos")
                                                                                                  .position
                    .x
                                                                                                  - (i + m_brownThousandSquareList.Count) * (m_squareWidth - 0.005f), "time", 1f, "EaseType", "linear"));
            }
            if (m_yellowThousandSquareList.Count > 0)
            {
                yield return new WaitForSeconds(1.05f);
            }

            for (int i = 0; i < m_yellowThousandSquareList.Count; i++)
            {
                m_yellowThousandSquareList[i].transform.SetParent(m_rightBalloon.transform);
            }
            for (int i = 0; i < m_brownThousandSquareList.Count; i++)
            {
                m_brownThousandSquareList[i].transform.SetParent(m_rightBalloon.transform);
            }
            // Every branch reparents its squares and then starts MoveBarAnimation.
            StartCoroutine(MoveBarAnimation());
            //上跳完成
        }
    }
}
