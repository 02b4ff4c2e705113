/*
 * Plays the result animations for pieces from m_leafList or m_butterflyList, plus the animation
 * for a zero answer, on a pie chart built from circle segments. LeafAnimation and ButterAnimation
 * pair piece i with m_hideCircleList[i] and shrink the piece onto that segment. They then compare
 * the piece count with the target for m_currentTest and take one of three paths. An equal count
 * merges the segments into m_circle and advances its radius lines; too many pieces sends the
 * surplus segments falling; too few flashes and drops the missing segments from m_circleList. The
 * matching path either finishes the chart or starts MoveNum. The other paths clear
 * m_currentTestIsCorrect, place p_beaconMiddle and p_beaconLeft, and call Finish. Segment lists
 * are indexed by category in the order umbrella, leaf, water, butterfly, so leaf indexes are
 * offset by the umbrella count and butterfly indexes by all three earlier counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 统计表与趣味图管理器
/// </summary>
public partial class StatisticalTableAndFunChartManager : SectionManager {

    /// <summary>
    /// 树叶动画
    /// </summary>
    IEnumerator LeafAnimation()
    {
        // Leaf i is paired with hide circle i, so m_hideCircleList must start with the leaf
        // segments. The successful branch keeps this true by removing used segments from the front
        // of the list.
        for (int i = 0; i < m_leafList.Count; i++)
        {
            // Leaves glide to the end point of each segment's Radius2 line and shrink to 0.6 scale
            // over the same 0.8 s.
            iTween.MoveTo(m_leafList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position
          , "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_leafList[i], iTween.Hash("x", 0.6f, "y", 0.6f
                , "time", 0.8f, "EaseType", "linear"));
        }
        // The 0.85 s wait is slightly longer than the 0.8 s tweens, so both finish before the
        // segments appear.
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_leafList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            // Colours the revealed segment; ButterAnimation uses a different colour for its
            // category.
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 192, 255));
            // From level 3 on, placeholder circles in m_tempCircleList stand for the segments.
            // Index i assumes the list holds at least one entry per leaf whenever it is non-empty.
            if (m_currentLevel > 2)
            {
                if (m_tempCircleList.Count > 0)
                {
                    Destroy(m_tempCircleList[i]);
                }
            }
        }
        if (m_currentLevel > 2)
        {
            if (m_tempCircleList.Count > 0)
            {
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    // Destroy only removes the GameObjects, so the same number of entries is
                    // removed here from the front of the list. The list then starts with the next
                    // category's placeholders.
                    m_tempCircleList.Remove(m_tempCircleList[0]);
                }
            }
        }
        for (int i = 0; i < m_leafList.Count; i++)
        {
            // Parenting each leaf to its segment makes the leaf ride along when the segment moves
            // or rotates. The leaf's own sprite is hidden, and its Bg child shows on the segment
            // instead.
            m_leafList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_leafList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_leafList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // Picks one of three outcomes by comparing the number of leaves placed with the target for
        // the current test: equal, too many, or too few.
        if (m_leafList.Count == m_leafNum[m_currentTest])
        {
            for (int i = 0; i < m_leafList.Count; i++)
            {
                // Each correct segment moves to m_circle's Point. The 0.55 s wait that follows
                // covers the 0.5 s move.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position
              , "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_leafList.Count; i++)
            {
                // Only the outer edges of the merged wedge keep radius lines. The first segment
                // drops Radius1, the last drops Radius0, and middle segments drop both. With a
                // single leaf only Radius1 is hidden, because the i == 0 test comes first.
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_leafList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                if (i == 0)
                {
                    // A single leaf marker is kept, placed at Point0 of the first leaf line (index
                    // m_umbrellaList.Count). The other leaves are deactivated.
                    m_leafList[i].transform.position = m_hideLineList[m_umbrellaList.Count].transform.Find("Radius3").Find("Point0").position;
                }
                else
                {
                    m_leafList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            // The three radius lines are turned clockwise by one segment angle per leaf. Example:
            // 3 leaves with a sum of 12 gives 3 × 30 = 90°, so an angle of 0 becomes -90.
            float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -m_leafNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -m_leafNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -m_leafNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            // Drops the leaf segments from the front of the list. The next category's segments
            // then start at index 0, which the pairing above relies on.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            //恢复点击
            for (int i = 0; i < m_circleList.Count; i++)
            {
                // Turns clicks back on for the chart segments and turns off dragging for the other
                // piece categories' pieces.
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_umbrellaList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_waterList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_waterList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_butterflyList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_butterflyList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            // An empty list means every category has been placed. The numbers are parented to
            // m_circle so they rise 1 unit with it before the test is marked correct.
            if (m_hideCircleList.Count == 0)
            {
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1
              , "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                // Segments remain, so MoveNum continues with m_moveIndex.
                StartCoroutine(MoveNum(m_moveIndex));
            }
        }
        else if (m_leafList.Count > m_leafNum[m_currentTest])
        {
            // Only the first m_leafNum[m_currentTest] segments are correct and merge into the
            // circle. The wait below is skipped when that count is 0, since nothing moves.
            for (int i = 0; i < m_leafNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position
              , "time", 0.5f, "EaseType", "linear"));
            }
            if (m_leafNum[m_currentTest] > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
            {
                // Each surplus segment turns to -(its name read as a float) + 90 degrees. This
                // needs every segment's GameObject name to be a number, or float.Parse throws.
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            for (int i = 0; i < m_leafNum[m_currentTest]; i++)
            {
                // The merged segments get stacked sorting orders: the segment at 12 + 3i, child
                // 0's sprites at 13 + 3i, and child 1's Bg at 14 + 3i. For example, i = 0 uses
                // 12–14 and i = 1 uses 15–17, so the layers never overlap.
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 12 + i * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 13 + i * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 14 + i * 3;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
            {
                // The surplus segments fall to y = -5.1. Only y is animated, so their x positions
                // stay valid for the search below.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f
              , "time", 0.6f, "EaseType", "linear"));
            }
            // Finds the leftmost surplus segment's x, starting from the first surplus segment.
            // When the target is 0 the search starts from 0, so the result is never above 0.
            float m_smallX = 0;
            if (m_leafNum[m_currentTest] > 0)
            {
                m_smallX = m_hideCircleList[m_leafNum[m_currentTest]].transform.position.x;
            }
            for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // The middle beacon is placed 1.2 units left of the leftmost dropped segment. The left
            // beacon has a fixed position.
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
        else
        {
            // All placed leaves are correct, so their segments merge first. The shortfall is shown
            // afterwards.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position
              , "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);

            //闪烁
            for (int i = m_leafList.Count; i < m_leafNum[m_currentTest]; i++)
            {
                // The missing segments are m_circleList entries past the placed leaves, offset by
                // the umbrella count. They get sorting order 9 and then flash red, white, red at
                // 0.3 s intervals.
                m_circleList[i + m_umbrellaList.Count].GetComponent<Renderer>().sortingOrder = 9;
                m_circleList[i + m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_leafList.Count; i < m_leafNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_leafList.Count; i < m_leafNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            // Hides m_circle's Radius1 line before the missing segments turn and fall.
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            //旋转
            for (int i = m_leafList.Count; i < m_leafNum[m_currentTest]; i++)
            {
                // Uses the same name-based angle rule as the surplus case: the segment's name is
                // parsed as degrees.
                iTween.RotateTo(m_circleList[i + m_umbrellaList.Count], iTween.Hash("z", -float.Parse(m_circleList[i + m_umbrellaList.Count].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_leafList.Count; i < m_leafNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_circleList[i + m_umbrellaList.Count], iTween.Hash("y", -5.1f
              , "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // The beacon sits 1.3 units left of the last missing segment. Example: with 2
            // umbrellas and a target of 3 leaves, that is m_circleList[4].
            p_beaconMiddle.transform.position = new Vector3(m_circleList[m_leafNum[m_currentTest] - 1 + m_umbrellaList.Count].transform.position.x - 1.3f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
    }

    /// <summary>
    /// 瓢虫动画
    /// </summary>
    IEnumerator ButterAnimation()
    {
        // Same flow as LeafAnimation for m_butterflyList against m_butterflyNum. Segment indexes
        // are offset past the umbrella, leaf and water categories.
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            iTween.MoveTo(m_butterflyList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position
          , "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_butterflyList[i], iTween.Hash("x", 0.6f, "y", 0.6f
                , "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            // Reveals the butterfly segments in their own colour.
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 189, 255));
            if (m_currentLevel > 2)
            {
                if (m_tempCircleList.Count > 0)
                {
                    Destroy(m_tempCircleList[i]);
                }
            }
        }
        if (m_currentLevel > 2)
        {
            if (m_tempCircleList.Count > 0)
            {
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    m_tempCircleList.Remove(m_tempCircleList[0]);
                }
            }
        }
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_butterflyList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_butterflyList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_butterflyList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // An equal count merges the segments. A larger count drops the surplus, and anything else
        // drops the missing segments.
        if (m_butterflyList.Count == m_butterflyNum[m_currentTest])
        {
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position
              , "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                if (i == 0)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_butterflyList.Count - 1)
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                }
                if (i == 0)
                {
                    // The kept marker goes to Point0 of the first butterfly line, found at index
                    // umbrella + leaf + water in m_hideLineList.
                    m_butterflyList[i].transform.position = m_hideLineList[m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].transform.Find("Radius3").Find("Point0").position;
                }
                else
                {
                    m_butterflyList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
            // The radius lines advance clockwise by m_butterflyNum segment angles of 360 / m_sum
            // each.
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -m_butterflyNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -m_butterflyNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -m_butterflyNum[m_currentTest] * (360f / m_sum[m_currentTest]) + m_tempAngel);
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            //恢复点击
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_umbrellaList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_waterList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_waterList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            // Here the leaf pieces lose their collider and OnMouseAction instead of the butterfly
            // pieces.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_leafList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_leafList[i].GetComponent<OnMouseAction>().enabled = false;
            }
            // When no segments are left, the chart is complete and the test is marked correct.
            // Otherwise MoveNum continues.
            if (m_hideCircleList.Count == 0)
            {
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1
              , "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                StartCoroutine(MoveNum(m_moveIndex));
            }
        }
        else if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
        {
            // Merges only the target number of segments, and waits only if at least one moves.
            for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position
              , "time", 0.5f, "EaseType", "linear"));
            }
            if (m_butterflyNum[m_currentTest] > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            // Turns the surplus segments using the angle held in each one's name. Stacked sorting
            // orders for the merged segments follow.
            for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
            {
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
            {
                m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 12 + i * 3;
                for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
                {
                    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 13 + i * 3;
                }
                m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 14 + i * 3;
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f
              , "time", 0.6f, "EaseType", "linear"));
            }
            // Leftmost x of the surplus butterfly segments. It starts at 0 when the target is 0.
            float m_smallX = 0;
            if (m_butterflyNum[m_currentTest] > 0)
            {
                m_smallX = m_hideCircleList[m_butterflyNum[m_currentTest]].transform.position.x;
            }
            for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
        else
        {
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position
              , "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);

            //闪烁
            for (int i = m_butterflyList.Count; i < m_butterflyNum[m_currentTest]; i++)
            {
                // Missing butterfly segments come after the umbrella, leaf and water blocks in
                // m_circleList.
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].GetComponent<Renderer>().sortingOrder = 9;
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_butterflyList.Count; i < m_butterflyNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_butterflyList.Count; i < m_butterflyNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            //旋转
            for (int i = m_butterflyList.Count; i < m_butterflyNum[m_currentTest]; i++)
            {
                iTween.RotateTo(m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count], iTween.Hash("z", -float.Parse(m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_butterflyList.Count; i < m_butterflyNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_circleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count], iTween.Hash("y", -5.1f
              , "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // Places the middle beacon just left of the last missing butterfly segment.
            p_beaconMiddle.transform.position = new Vector3(m_circleList[m_butterflyNum[m_currentTest] - 1 + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].transform.position.x - 1.3f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
    }

    /// <summary>
    /// 0的动画
    /// </summary>
    IEnumerator ZeroAnimation()
    {
        // Fixed positions for the player, with the left beacon moved to x = -10.
        p_player.transform.position = new Vector3(-4.7f, -3.68f, 0);
        p_beaconLeft.transform.position = new Vector3(-10, 0, 0);

        // The numbers are parented to m_circle so they move down 3.17 units together with it.
        for (int i = 0; i < m_numList.Count; i++)
        {
            m_numList[i].transform.SetParent(m_circle.transform);
        }
        iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y - 3.17f
      , "time", 0.5f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.5f);
        // A zero answer always ends with m_currentTestIsCorrect false. The middle beacon is set to
        // a fixed x before Finish.
        m_currentTestIsCorrect = false;
        p_beaconMiddle.transform.position = new Vector3(1.55f, 0, 0);
        Finish();
    }
}
