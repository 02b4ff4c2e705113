/*
 * Two coroutines play the placing animation for one group of dragged items, the umbrella group or
 * the water group. Each item flies onto the entry of m_hideCircleList with the same index. That
 * sector is shown and tinted, and the item is parented to it. The item count is then compared with
 * the expected count for the current test: an equal count joins the sectors into m_circle, a
 * surplus drops the extra sectors below the circle, and a shortfall flashes the missing slices of
 * m_circleList and drops them. m_hideCircleList and m_tempCircleList are consumed from the front,
 * and the water coroutine offsets its m_circleList and m_hideLineList indexes by the umbrella and
 * leaf counts, so those lists hold umbrella entries first, then leaf entries, then water entries.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public partial class PieChartFillDataManager : SectionManager
{
    //雨伞小鱼排序函数
    IEnumerator UmbrellaAnimation()
    {
        // All move and scale tweens start in the same frame and run together. m_hideCircleList
        // must hold at least as many entries as m_umbrellaList, because entry i is the target for
        // umbrella i.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            // The target is found by walking the child path Line/Radius2/Point. If any link in
            // that path is missing, Find returns null and the next call throws, which ends the
            // coroutine.
            iTween.MoveTo(m_umbrellaList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position,
                                                         "time", 0.8f,
                                                         "EaseType", "linear"));
            iTween.ScaleTo(m_umbrellaList[i], iTween.Hash("x", 0.6f, "y", 0.6f,
                                                          "time", 0.8f,
                                                          "EaseType", "linear"));
        }
        // The 0.85 s wait outlasts the 0.8 s tweens, so every umbrella has landed before its
        // sector appears.
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            // The colour goes into the "_MainColor" material property. Umbrella sectors get this
            // warm tint, while the water coroutine uses a teal one.
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));
            //在升级之后每次放小鱼需要摧毁一个临时图形  m_tempCircleList
            if (m_currentLevel > 2 && m_tempCircleList.Count > 0)
            {
                // Temp entries are destroyed by index i, so once m_tempCircleList is non-empty it
                // needs at least as many entries as there are umbrellas. Unity defers the
                // destruction to the end of the frame, and the list keeps the references until the
                // loop below drops them.
                Destroy(m_tempCircleList[i]);
            }
        }
        // Destroy leaves the list's count unchanged, so this test matches the one inside the loop.
        // Removing the front entry once per umbrella drops indexes 0 to Count-1, which are exactly
        // the entries just destroyed. For example, 5 temp entries and 2 umbrellas leave the last
        // 3.
        if (m_currentLevel > 2 && m_tempCircleList.Count > 0)
        {
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]); //移除已经摧毁的图形
            }
        }
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            // Parenting makes the umbrella follow its sector's later move and rotate tweens. After
            // that, the umbrella's own sprite is hidden and its Bg child is shown in its place.
            m_umbrellaList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_umbrellaList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_umbrellaList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        // The branch below compares the placed count with m_umbrellaNum for the current test.
        // Equal, more and fewer each lead to one of the three endings.
        yield return new WaitForSeconds(0.3f);
        //扇形旋转拼上的流程  
        if (m_umbrellaList.Count == m_umbrellaNum[m_currentTest])
        {

            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Every placed sector moves to the circle's Point at the same time. The 0.55 s
                // wait that follows covers the 0.5 s tween.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,
                                                               "time", 0.5f,
                                                               "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Inner edges are hidden so that only the two outer edges of the joined group keep
                // a line. The first sector hides Radius1, the last hides Radius0, and middle
                // sectors hide both. With a single umbrella only the i == 0 case runs, so only
                // Radius1 is hidden.
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_umbrellaList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                //触碰过的扇形隐藏
                if (i == 0)
                {
                    // The first umbrella is parked on Radius3/Point0 of m_hideLineList[0], and
                    // every other umbrella is deactivated. This leaves one marker for the whole
                    // group.
                    m_umbrellaList[i].transform.position = m_hideLineList[0].transform.Find("Radius3").Find("Point0").position;
                }
                else
                {
                    m_umbrellaList[i].SetActive(false);
                }

            }
            yield return new WaitForSeconds(0.05f);
            float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;  //扇形原角度
            // The three radius lines turn clockwise from their current angle by one slice per
            // umbrella, and each slice is 360 / m_sum. Example: 2 umbrellas, m_sum 8 and a start
            // of 90 give 90 - 2 * 45 = 0.
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);

            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // The front entries that were just joined into the circle are dropped. The next
                // group then finds its own sectors starting at index 0.
                m_hideCircleList.Remove(m_hideCircleList[0]); //移除已经摧毁的图形
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
               //打开饼状图的拖拽
               m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            // Once this group is joined, dragging is switched off for the water, leaf and
            // butterfly items by disabling both their collider and their OnMouseAction.
            for (int i = 0; i < m_waterList.Count; i++)
            {
                //小鱼移除拖拽组件
                m_waterList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_waterList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_leafList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_leafList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_butterflyList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_butterflyList[i].GetComponent<OnMouseAction>().enabled = false;
            }

            // An empty list means every hidden sector has been used. The numbers are parented to
            // the circle so they rise one unit with it, and the result is marked correct only
            // after the 0.5 s rise. Otherwise MoveNum starts with the current m_moveIndex.
            if (m_hideCircleList.Count == 0)
            {
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1f,
                                                    "time", 0.5f,
                                                    "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                //数字移动  ，注意：数字与线开始的角度应该一样
                StartCoroutine(MoveNum(m_moveIndex));
            }
        }
        //小鱼比数字多
        else if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
        {
            // Surplus branch. Only the first m_umbrellaNum sectors join the circle. Example: 5
            // umbrellas with 3 expected move sectors 0 to 2, and sectors 3 and 4 are the surplus.
            for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,
                                                               "time", 0.5f,
                                                               "EaseType", "linear"));
            }
            // When none are expected, no sector moves, so the wait is skipped.
            if (m_umbrellaNum[m_currentTest] > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
            {
                // Each surplus sector turns to z = 90 minus the number parsed from its GameObject
                // name, so a sector named "30" ends at 60. A name that is not a number makes
                // float.Parse throw.
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                                                                     "time", 0.5f,
                                                                     "EaseType", "linear"));
            }
            //调整层级
            for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
            {
                // Each joined sector takes three consecutive sorting orders starting at 12 + 3i.
                // The body gets the first, the children of child 0 get the second, and the Bg
                // under child 1 gets the third. Sector 0 uses 12 to 14 and sector 1 uses 15 to 17,
                // so later sectors draw above earlier ones and no two sectors share an order.
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 12 + i * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 13 + i * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 14 + i * 3;
            }
            yield return new WaitForSeconds(0.5f);

            for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
            {
                // Surplus sectors drop to y = -5.1. Only y is passed to the tween.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f,
                                                               "time", 0.6f,
                                                               "EaseType", "linear"));
            }
            //找距离最大的扇形
            float m_smallX = 0;
            // m_smallX ends as the smallest x among the surplus sectors. When at least one sector
            // joined, the search starts from the first surplus sector's x. When none joined, the
            // starting 0 also takes part in the comparison, so the result is never above 0.
            if (m_umbrellaNum[m_currentTest] > 0)
            {
                m_smallX = m_hideCircleList[m_umbrellaNum[m_currentTest]].transform.position.x;
            }
            for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }
            yield return new WaitForSeconds(0.6f);
            // The test is marked wrong. The middle beacon goes 1.2 units left of the leftmost
            // surplus sector at y 0, and the left beacon goes to a fixed spot.
            m_currentTestIsCorrect = false;
            //设置提示点的位置
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);

            Finish();
        }
        //圆的扇形比小鱼多，涂色提示
        else
        {
            // Shortfall branch. Every placed sector joins, and m_circleList entries from the
            // placed count up to m_umbrellaNum - 1 are the missing slices. Example: 2 umbrellas
            // with 4 expected pick entries 2 and 3.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,
                                                               "time", 0.5f,
                                                               "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                // The missing slices are raised to sorting order 9, then flashed red, white and
                // red again. Each colour holds for 0.3 s.
                m_circleList[i].GetComponent<Renderer>().sortingOrder = 9;
                m_circleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                m_circleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                m_circleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            // The circle's Radius1 line is hidden before the missing slices turn and drop away.
            // The turn uses the same name-based angle as the surplus case.
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                iTween.RotateTo(m_circleList[i], iTween.Hash("z", -float.Parse(m_circleList[i].name) + 90f,
                                                             "time", 0.5f,
                                                             "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_circleList[i], iTween.Hash("y", -5.1f,
                                                           "time", 0.6f,
                                                           "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            // The beacon position is read after the 0.6 s drop has finished. It sits 1.3 units
            // left of the last missing slice, m_circleList[m_umbrellaNum - 1].
            m_currentTestIsCorrect = false;
            //设置提示点的位置
            p_beaconMiddle.transform.position = new Vector3(m_circleList[m_umbrellaNum[m_currentTest] - 1].transform.position.x - 1.3f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);

            Finish();
        }
    }
    //小鱼排序函数
    IEnumerator WaterAnimation()
    {
        // The steps and timings match UmbrellaAnimation, with the water list, m_waterNum and a
        // teal tint in place of the umbrella ones. The same rule applies: m_hideCircleList needs
        // at least as many entries as m_waterList.
        for (int i = 0; i < m_waterList.Count; i++)
        {
            iTween.MoveTo(m_waterList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position,
                                                         "time", 0.8f,
                                                         "EaseType", "linear"));
            iTween.ScaleTo(m_waterList[i], iTween.Hash("x", 0.6f, "y", 0.6f,
                                                          "time", 0.8f,
                                                          "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            // The teal tint marks sectors placed by water items.
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(55, 190, 195, 255));
            //在升级之后每次放小鱼需要摧毁一个临时图形  m_tempCircleList
            if (m_currentLevel > 2 &&  m_tempCircleList.Count > 0)
            {
                // As in the umbrella case, a non-empty m_tempCircleList needs at least as many
                // entries as there are water items, and the front entries are removed next.
                Destroy(m_tempCircleList[i]);
            }
        }
        if (m_currentLevel > 2 && m_tempCircleList.Count > 0)
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]); //移除已经摧毁的图形
            }
        }
        for (int i = 0; i < m_waterList.Count; i++)
        {
            // Each water item is parented to its sector so it follows that sector's tweens. Its
            // sprite is then swapped for its Bg child.
            m_waterList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_waterList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_waterList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        //扇形旋转拼上的流程  
        if (m_waterList.Count == m_waterNum[m_currentTest])
        {

            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,
                                                               "time", 0.5f,
                                                               "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_waterList.Count; i++)
            {
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_waterList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                //触碰过的扇形隐藏
                if (i == 0)
                {
                    // The first water item is parked on the Point0 of the m_hideLineList entry
                    // that comes after all umbrella and leaf entries. Example: 3 umbrellas and 2
                    // leaves give index 5.
                    m_waterList[i].transform.position = m_hideLineList[m_umbrellaList.Count + m_leafList.Count].transform.Find("Radius3").Find("Point0").position;
                }
                else
                {
                    m_waterList[i].SetActive(false);
                }
            
            }
            yield return new WaitForSeconds(0.05f);
            float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;  //扇形原角度
            // Same turn as in the umbrella case, one slice of 360 / m_sum per water item. Example:
            // 3 items, m_sum 6 and a start of 0 give -180.
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -m_waterNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -m_waterNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -m_waterNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]); //移除已经摧毁的图形
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            // This group switches off the umbrella, leaf and butterfly items instead of the water
            // ones.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_umbrellaList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for(int i = 0;i<m_leafList.Count;i++)
            {
                m_leafList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_leafList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_butterflyList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_butterflyList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            if (m_hideCircleList.Count == 0)
            {
                // On completion this coroutine also hides the Button under the circle's Radius0
                // before the circle rises.
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1f,
                                                    "time", 0.5f,
                                                    "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                // When sectors remain, number movement continues with the current m_moveIndex
                // instead of finishing.
                StartCoroutine(MoveNum(m_moveIndex));
            }
        }
        //小鱼比数字多
        else if (m_waterList.Count > m_waterNum[m_currentTest])
        {
            // Only the first m_waterNum sectors join the circle. The 0.55 s wait is skipped when
            // that count is zero.
            for (int i = 0; i < m_waterNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,
                                                               "time", 0.5f,
                                                               "EaseType", "linear"));
            }
            if (m_waterNum[m_currentTest] > 0)
            {            
                yield return new WaitForSeconds(0.55f);
            }
            for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
            {
                // Same name-based angle as before: a sector named "45" turns to 45. A non-numeric
                // name makes float.Parse throw.
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                                                                     "time", 0.5f,
                                                                     "EaseType", "linear"));
            }
            //调整层级
            for (int i = 0; i < m_waterNum[m_currentTest]; i++)
            {
                // Same layering as the umbrella case: sector i uses orders 12 + 3i to 14 + 3i.
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 12 + i * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 13 + i * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 14 + i * 3;
            }
            yield return new WaitForSeconds(0.5f);

            for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f,
                                                               "time", 0.6f,
                                                               "EaseType", "linear"));
            }
            //找距离最大的扇形
            float m_smallX = 0;
            if (m_waterNum[m_currentTest] > 0)
            {
                // When no water item was expected, the search starts from 0, so the beacon's x is
                // at most -1.2.
                m_smallX = m_hideCircleList[m_waterNum[m_currentTest]].transform.position.x;
            }
            for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }
            yield return new WaitForSeconds(0.6f);
            // Wrong result. The beacons are placed before Finish, just as in the umbrella case.
            m_currentTestIsCorrect = false;
            //设置提示点的位置
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);

            Finish();
        }
        //圆的扇形比小鱼多，涂色提示
        else
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,
                                                               "time", 0.5f,
                                                               "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                // Water slices sit after the umbrella and leaf slices in m_circleList, so the
                // index is shifted by both counts. Example: 2 water items with 4 expected, 3
                // umbrellas and 2 leaves flash entries 7 and 8.
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<Renderer>().sortingOrder = 9;
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            //白
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            //红
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                // The shifted slices turn to 90 minus their parsed name and then drop to y = -5.1.
                iTween.RotateTo(m_circleList[i + m_umbrellaList.Count + m_leafList.Count], iTween.Hash("z", -float.Parse(m_circleList[i + m_umbrellaList.Count + m_leafList.Count].name) + 90f,
                                                             "time", 0.5f,
                                                             "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_circleList[i + m_umbrellaList.Count + m_leafList.Count], iTween.Hash("y", -5.1f,
                                                           "time", 0.6f,
                                                           "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            // The test is marked wrong. The middle beacon then aims at the last missing water
            // slice using the same offset; with the numbers above that is entry 4 - 1 + 5 = 8.
            m_currentTestIsCorrect = false;
            //设置提示点的位置
            p_beaconMiddle.transform.position = new Vector3(m_circleList[m_waterNum[m_currentTest] - 1 + m_umbrellaList.Count + m_leafList.Count].transform.position.x - 1.3f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
    }
}
