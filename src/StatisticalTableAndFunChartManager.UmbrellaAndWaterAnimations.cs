/*
 * Animates the result of one placement step on a circle split into equal sectors. The umbrellas or
 * water drops the player placed shrink into their matching hidden sectors, which then fly into the
 * main circle, and the placed count is compared with the target count for the current test. Each
 * coroutine pairs item i with m_hideCircleList[i], so that list must hold at least as many entries
 * as the item list, and its head is consumed in place. A match rotates the circle's radii and then
 * either finishes the test as correct or starts MoveNum. A surplus or shortfall makes sectors drop
 * away, places the beacons and finishes the test as not correct. Steps are spaced by fixed
 * WaitForSeconds slightly longer than the iTween durations, so later steps read settled positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

public partial class StatisticalTableAndFunChartManager : SectionManager {
    /// <summary>
    /// Must be started with StartCoroutine; every pause is a fixed WaitForSeconds, not a wait on
    /// the tweens themselves.
    /// </summary>
    IEnumerator UmbrellaAnimation()
    {
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            // The target is the Point under Line/Radius2 of the sector with the same index, and
            // each umbrella also shrinks to 0.6 scale over the same 0.8 s.
            iTween.MoveTo(m_umbrellaList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_umbrellaList[i], iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.8f, "EaseType", "linear"));
        }
        // 0.85 s outlasts the 0.8 s tweens, so the umbrellas are in place before their sectors are
        // shown.
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));
            // From level 3 on, the temporary circle at the same index is destroyed; Object.Destroy
            // leaves the destroyed entry in the list, and the next block removes it.
            if (m_currentLevel > 2 && m_tempCircleList.Count > 0) Object.Destroy(m_tempCircleList[i]);
        }
        if (m_currentLevel > 2 && m_tempCircleList.Count > 0)
        {
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Removing index 0 once per umbrella drops exactly the first N entries, matching
                // the N objects just destroyed; e.g. 3 umbrellas and 5 temp circles leave the last
                // 2.
                m_tempCircleList.Remove(m_tempCircleList[0]);
            }
        }
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            // Parenting each umbrella to its sector makes it travel with the sector in the tweens
            // below; only its Bg child stays visible.
            m_umbrellaList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_umbrellaList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_umbrellaList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);

        // Three outcomes follow: the placed count equals, exceeds or falls short of m_umbrellaNum
        // for the current test.
        if (m_umbrellaList.Count == m_umbrellaNum[m_currentTest])//图形等于题目给出的数
        {
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // All sectors fly to the circle's Point together; the 0.55 s wait below covers the
                // 0.5 s tween.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Hides the radius edges between neighbouring sectors: the first keeps Radius0,
                // the last keeps Radius1, and middle ones lose both. With a single umbrella only
                // Radius1 is hidden, because the i == 0 test is checked first.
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
                // Only the first umbrella stays active, moved to Point0 under Radius3 of the first
                // hide line; the rest are deactivated.
                if (i == 0)
                {
                    m_umbrellaList[i].transform.position = m_hideLineList[0].transform.Find("Radius3").Find("Point0").position;
                }
                else
                {
                    m_umbrellaList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            // Radius0's current z is the base, so each successful match turns the radii further
            // from where they already are.
            float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
            // Turns all three radii by umbrellaNum sectors of 360/sum degrees each; the float cast
            // avoids integer division. Example: 3 umbrellas out of a sum of 12 add -3 * 30 = -90
            // to the base angle.
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360 / (float)m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360 / (float)m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360 / (float)m_sum[m_currentTest]) + m_tempAngel);
            // Drops the consumed sectors from the head of the list, so the next category's items
            // pair with index 0 again.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            // Every circle slot becomes clickable, while the water, leaf and butterfly items lose
            // their colliders and OnMouseAction.
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            for (int i = 0; i < m_waterList.Count; i++)
            {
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
            // An empty hide list means every sector has now been matched.
            if (m_hideCircleList.Count == 0)//两个数量都满足
            {
                //播放放数值的动画
                for (int i = 0; i < m_numList.Count; i++)
                {
                    // Parenting the number labels to the circle carries them along with its 1-unit
                    // rise.
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);

                m_currentTestIsCorrect = true;
                Finish();
            }
            else//只满足了1个数量
            {
                // Sectors remain, so MoveNum is started with m_moveIndex and this coroutine ends
                // without calling Finish.
                StartCoroutine(MoveNum(m_moveIndex));
            }
        }
        else if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
        {
            // Surplus case: only the first umbrellaNum sectors join the circle.
            for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            // With a target of zero no sector moved, so the wait is skipped.
            if (m_umbrellaNum[m_currentTest] > 0) yield return new WaitForSeconds(0.55f);
            for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
            {
                // Each extra sector's name must parse as a number, since float.Parse throws
                // otherwise; the sector is rotated to 90 minus that value, e.g. a sector named 30
                // goes to z = 60.
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
            {
                // Kept sectors get sorting orders in steps of 3, so each sector's mesh, child 0
                // line sprites and child 1 Bg stack above the previous sector's: i = 0 uses 12,
                // 13, 14 and i = 1 uses 15, 16, 17.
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
                // Extra sectors drop to y = -5.1 over 0.6 s.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            // The leftmost extra sector's x positions the middle beacon. When the target is zero
            // the start value stays 0, so the result is the smaller of 0 and the extras' x values.
            float m_smallX = 0;
            if (m_umbrellaNum[m_currentTest] > 0) m_smallX = m_hideCircleList[m_umbrellaNum[m_currentTest]].transform.position.x;
            for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
            {
                if (m_smallX > m_hideCircleList[i].transform.position.x)
                {
                    m_smallX = m_hideCircleList[i].transform.position.x;
                }
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // The middle beacon sits 1.2 units left of that x at y = 0; the left beacon goes to
            // the fixed point (-6.5, -0.8).
            p_beaconMiddle.transform.position = new Vector3(m_smallX - 1.2f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
        else
        {
            // Shortfall case: every placed sector still joins the circle, then the empty slots are
            // highlighted.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            // Slots from umbrellaList.Count up to umbrellaNum - 1 are the missing ones, since
            // umbrella slots start at index 0 of m_circleList; they get sorting order 9 and turn
            // red.
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                m_circleList[i].GetComponent<Renderer>().sortingOrder = 9;
                m_circleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            // Red, white, then red again at 0.3 s intervals makes the missing slots blink.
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
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                // Missing slots use the same name-based rotation as surplus sectors, then the same
                // 0.6 s drop to y = -5.1.
                iTween.RotateTo(m_circleList[i], iTween.Hash("z", -float.Parse(m_circleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_umbrellaList.Count; i < m_umbrellaNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_circleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // umbrellaNum is at least 1 here because it exceeds the placed count, so umbrellaNum -
            // 1 is the last missing slot; the beacon goes 1.3 units left of it.
            p_beaconMiddle.transform.position = new Vector3(m_circleList[m_umbrellaNum[m_currentTest] - 1].transform.position.x - 1.3f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
    }

    /// <summary>
    /// Mirrors UmbrellaAnimation for water items with a teal sector color. The differences are the
    /// offsets that place water after umbrellas and leaves in the shared lists, and the hiding of
    /// the circle's Button when all sectors match.
    /// </summary>
    IEnumerator WaterAnimation()
    {
        for (int i = 0; i < m_waterList.Count; i++)
        {
            iTween.MoveTo(m_waterList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            iTween.ScaleTo(m_waterList[i], iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(55, 190, 195, 255));
            // Same cleanup as for umbrellas: each destroyed temp circle is then dropped by
            // removing the first waterList.Count entries.
            if (m_currentLevel > 2 && m_tempCircleList.Count > 0) Object.Destroy(m_tempCircleList[i]);
        }
        if (m_currentLevel > 2 && m_tempCircleList.Count > 0)
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_tempCircleList.Remove(m_tempCircleList[0]);
            }
        }
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_waterList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_waterList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_waterList[i].transform.Find("Bg").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);

        if (m_waterList.Count == m_waterNum[m_currentTest])//图形等于题目给出的数
        {
            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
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
                if (i == 0)
                {
                    // The water hide line comes after all umbrella and leaf lines: with 2
                    // umbrellas and 3 leaves the first water item goes to Point0 of
                    // m_hideLineList[5].
                    m_waterList[i].transform.position = m_hideLineList[m_umbrellaList.Count + m_leafList.Count].transform.Find("Radius3").Find("Point0").position;
                }
                else
                {
                    m_waterList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.05f);
            float m_tempAngel = m_circle.transform.Find("Radius0").localEulerAngles.z;
            // Same rotation using waterNum; e.g. 2 drops out of a sum of 8 add -2 * 45 = -90
            // degrees.
            m_circle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -m_waterNum[m_currentTest] * (360 / (float)m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -m_waterNum[m_currentTest] * (360 / (float)m_sum[m_currentTest]) + m_tempAngel);
            m_circle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -m_waterNum[m_currentTest] * (360 / (float)m_sum[m_currentTest]) + m_tempAngel);
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].GetComponent<MeshCollider>().enabled = true;
            }
            // Here the umbrella, leaf and butterfly items lose their colliders and OnMouseAction.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled = false;
                m_umbrellaList[i].GetComponent<OnMouseAction>().enabled = false;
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
            if (m_hideCircleList.Count == 0)//两个数量都满足
            {
                // Unlike the umbrella path, the circle's Button under Radius0 is hidden before the
                // rise.
                m_circle.transform.Find("Radius0").Find("Button").gameObject.SetActive(false);

                //播放放数值的动画
                for (int i = 0; i < m_numList.Count; i++)
                {
                    m_numList[i].transform.SetParent(m_circle.transform);
                }
                iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);

                m_currentTestIsCorrect = true;
                Finish();
            }
            else//只满足了1个数量
            {
                StartCoroutine(MoveNum(m_moveIndex));
            }
        }
        else if (m_waterList.Count > m_waterNum[m_currentTest])
        {
            for (int i = 0; i < m_waterNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_waterNum[m_currentTest] > 0) yield return new WaitForSeconds(0.55f);
            for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
            {
                iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            for (int i = 0; i < m_waterNum[m_currentTest]; i++)
            {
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
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            float m_smallX = 0;
            // Same leftmost search as for umbrellas; a zero target leaves the start value at 0.
            if (m_waterNum[m_currentTest] > 0) m_smallX = m_hideCircleList[m_waterNum[m_currentTest]].transform.position.x;
            for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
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
            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                // Water slots in m_circleList follow all umbrella and leaf slots: with 2
                // umbrellas, 1 leaf, 1 placed drop and a target of 3, indices 4 and 5 blink.
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<Renderer>().sortingOrder = 9;
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                m_circleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 0, 255));
            }
            yield return new WaitForSeconds(0.3f);
            m_circle.transform.Find("Radius1").gameObject.SetActive(false);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                iTween.RotateTo(m_circleList[i + m_umbrellaList.Count + m_leafList.Count], iTween.Hash("z", -float.Parse(m_circleList[i + m_umbrellaList.Count + m_leafList.Count].name) + 90, "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = m_waterList.Count; i < m_waterNum[m_currentTest]; i++)
            {
                iTween.MoveTo(m_circleList[i + m_umbrellaList.Count + m_leafList.Count], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.6f);
            m_currentTestIsCorrect = false;
            // The last missing water slot is index waterNum - 1 plus the umbrella and leaf counts;
            // the beacon goes 1.3 units left of it.
            p_beaconMiddle.transform.position = new Vector3(m_circleList[m_waterNum[m_currentTest] - 1 + m_umbrellaList.Count + m_leafList.Count].transform.position.x - 1.3f, 0, 0);
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            Finish();
        }
    }
}
