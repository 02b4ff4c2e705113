/*
 * Draws a circle split into n equal slices, where n is m_sum[m_currentTest], and marks four
 * categories on it as consecutive runs of slices in a fixed order: umbrella, leaf, water,
 * butterfly. Each run gets hidden guide objects whose Radius children point at slice edges, slice
 * middles and the run's middle, plus one count/n label and one category icon. At level 0 it then
 * builds a grid of 40 selectable icons and four edit buttons under m_bg. At higher levels it
 * builds a stacked legend with the counts and a second, inactive set of slices placed from the
 * guides, then calls BuildObject(1). The second part reads m_hideLineList, so the category loops
 * must run before it.
 */
using System;
using UnityEngine;
using Vectrosity;

/// <summary>
/// 统计表与统计图
/// </summary>
public partial class StatisticalTableAndFunChartManager : SectionManager
{
    /// <summary>
    /// Picks one entry from the parallel arrays m_sum, m_umbrellaNum, m_leafNum, m_waterNum and
    /// m_butterflyNum using m_currentTest, and uses m_currentLevel to choose the second half of the
    /// layout. The four counts are laid end to end as runs of slices, so their total must not
    /// exceed m_sum for that test, or indexing m_circleList throws ArgumentOutOfRangeException.
    /// Created objects are kept in the manager's list fields rather than returned.
    /// </summary>
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        // 背景
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // 人物，站位
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.68f, 0.0f);

        // 留出提示框魔法阵位置
        p_beaconLeft.transform.position = new Vector3(-11f, 0f, 0f);

        // m_bg is the parent of the level-0 icon grid and buttons, so destroying it removes all of
        // them with it.
        m_bg = GameObject.Instantiate(m_bgPrefab);
        m_bg.name = "Bg";

        // m_circle is the parent of every slice in the first slice set and in the second set built
        // for levels above 0.
        m_circle = GameObject.Instantiate(m_circlePrefab);
        m_circle.name = "Cicle";
        // The Vector4 converts implicitly to a Color; an alpha of 100/255 makes the base circle
        // translucent light blue.
        m_circle.GetComponent<SpriteRenderer>().color = new Vector4(156 / 255f, 236 / 255f, 253 / 255f, 100 / 255f);
        // Builds one mesh slice per unit of n, each spanning 360/n degrees; for example, n = 8
        // gives 45-degree slices.
        for (int i = 0; i < m_sum[m_currentTest]; i++)
        {
            m_circleMesh = new CircleMesh();
            m_drawCircle = GameObject.Instantiate(m_drawCirclePrefab);
            // The name records the slice's angle: n = 8 and i = 3 gives "-135".
            m_drawCircle.name = (-360f / m_sum[m_currentTest] * i).ToString();
            // Every slice reuses the texture of the circle prefab's sprite, so the slices take
            // their look from the same art as the base circle.
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            // These slices use sorting order 4; the second set built for levels above 0 uses 8, so
            // in the same sorting layer it draws above this set.
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000000 + 1;
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
            // The last argument starts high and drops by one slice width per index: with n = 4 it
            // is 90 + 3 * 90 = 360 at i = 0 and 90 at i = 3.
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0f, 360f / m_sum[m_currentTest], 90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
            m_drawCircle.transform.position = new Vector3(0.03f, 0, 0);
            // The collider and OnMouseAction are attached disabled, so the slices ignore input
            // until something enables them.
            m_drawCircle.AddComponent<MeshCollider>().enabled = false;
            m_drawCircle.AddComponent<OnMouseAction>().enabled = false;
            // SetParent keeps the world position by default, so the local position is set again
            // afterwards to place each slice 0.03 to the right of m_circle's origin.
            m_drawCircle.transform.SetParent(m_circle.transform);
            m_drawCircle.transform.localPosition = new Vector3(0.03f, 0, 0);
            // An index into m_circleList equals the slice index i, and the category loops below
            // rely on that to find their slices.
            m_circleList.Add(m_drawCircle);
        }
        // The umbrella run covers slices 0 to umbrella count - 1. Each slice gets an invisible
        // copy of the circle prefab, used only for its Radius children as angle guides.
        for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // Radius2 points at the middle of slice i. With n = 8 it is -(1) * 22.5 + 90 = 67.5 at
            // i = 0 and 22.5 at i = 1, one 45-degree slice apart.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90f);

            // The guide is parented to its own slice, so it moves with that slice.
            m_hideLine.transform.SetParent(m_circleList[i].transform);
            // Radius0 and Radius1 are the start and end edges of slice i. With n = 8 and i = 1
            // they are 45 and 0; falling angles turn clockwise as seen by the default 2D camera.
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -i * (360f / m_sum[m_currentTest]) + 90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / m_sum[m_currentTest]) + 90f);
            // Radius3 points at the middle of the whole run. With 3 umbrellas out of n = 8 it is
            // -3 * 22.5 + 90 = 22.5, which is 1.5 slices past 90.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -m_umbrellaNum[m_currentTest] * (360f / m_sum[m_currentTest] / 2) + 90f);
            // In a run longer than one slice, only the run's outer edges stay visible. The first
            // slice keeps Radius0, the last keeps Radius1, and inner slices hide both, so a run of
            // 3 shows two boundary lines. A one-slice run keeps both edges.
            if (m_umbrellaNum[m_currentTest] > 1)
            {
                if (i == 0)
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_umbrellaNum[m_currentTest] - 1)
                {
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
            }


            // Only the first slice of a run gets a label and an icon, so each category shows once
            // however many slices it covers.
            if (i == 0)
            {
                // The label shows its text only, because its sprite is disabled. Num0 holds the
                // category count and Num1 holds n, for example 3 and 8.
                m_showNum = GameObject.Instantiate(m_showNumPrefab.transform.Find("0").Find("Bg").gameObject);
                m_showNum.GetComponent<SpriteRenderer>().enabled = false;
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_umbrellaNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                // Placing the label at Radius3's Point puts it at the middle of the run.
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("2").gameObject);
                // The icon sits at Point0 on the same ray. Prefab child "2" is used for umbrellas,
                // "1" for leaves, "3" for water and "0" for butterflies, the same mapping the
                // level-0 grid and the legend use.
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                m_choiceObj.transform.SetParent(m_circleList[i].transform);
                // When a category is a single slice and n exceeds 9, each slice is narrower than
                // 40 degrees, so the icon is shrunk to 0.6.
                if (m_umbrellaNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                }

            }
            // m_hideLineList gets one guide per slice in run order, so its index matches the slice
            // index; the placement of the second slice set reads it that way.
            m_hideLineList.Add(m_hideLine);
        }
        // The leaf run starts right after the umbrellas, at slice index i + umbrella count.
        for (int i = 0; i < m_leafNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // The umbrella count adds 2 * umbrella half-slices of offset. With n = 10, 3 umbrellas
            // and i = 0, Radius2 is -(1 + 6) * 18 + 90 = -36, the middle of slice 3.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + m_umbrellaNum[m_currentTest] * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90f);

            // The slice index is offset by the umbrella count, so this guide attaches to the first
            // slice after the umbrella run.
            m_hideLine.transform.SetParent(m_circleList[i + m_umbrellaNum[m_currentTest]].transform);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90f);
            // With n = 10, 3 umbrellas and 2 leaves, Radius3 is -(2 + 6) * 18 + 90 = -54. That is
            // 4 slices of 36 degrees from 90: 3 umbrella slices plus half of the 2 leaf slices.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_leafNum[m_currentTest] + m_umbrellaNum[m_currentTest] * 2) * (360f / m_sum[m_currentTest] / 2) + 90f);
            // This uses the same edge hiding as the umbrella run, so only the leaf run's outer
            // edges remain.
            if (m_leafNum[m_currentTest] > 1)
            {
                if (i == 0)
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_leafNum[m_currentTest] - 1)
                {
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
            }

            if (i == 0)
            {
                m_showNum = GameObject.Instantiate(m_showNumPrefab.transform.Find("0").Find("Bg").gameObject);
                m_showNum.GetComponent<SpriteRenderer>().enabled = false;
                // The label reads leaf count over n.
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_leafNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                // Leaves use prefab child "1" for their icon.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("1").gameObject);
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                m_choiceObj.transform.SetParent(m_circleList[i].transform);
                if (m_leafNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                }
            }
            m_hideLineList.Add(m_hideLine);
        }
        // The water run follows the umbrellas and leaves, so every index and half-slice offset
        // adds their combined count.
        for (int i = 0; i < m_waterNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // With n = 10, 3 umbrellas, 2 leaves and i = 0, Radius2 is -(1 + 10) * 18 + 90 = -108,
            // the middle of slice 5.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + (m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90f);

            m_hideLine.transform.SetParent(m_circleList[i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90f);
            // The run's middle is offset by twice the count of the earlier runs in half-slices
            // plus the water count itself. With 2 water slices after 5 others and n = 10, this
            // gives -(2 + 10) * 18 + 90 = -126.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_waterNum[m_currentTest] + (m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / m_sum[m_currentTest] / 2) + 90f);
            // This uses the same edge hiding, so a water run shows only its first start edge and
            // its last end edge.
            if (m_waterNum[m_currentTest] > 1)
            {
                if (i == 0)
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_waterNum[m_currentTest] - 1)
                {
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
            }

            if (i == 0)
            {
                m_showNum = GameObject.Instantiate(m_showNumPrefab.transform.Find("0").Find("Bg").gameObject);
                m_showNum.GetComponent<SpriteRenderer>().enabled = false;
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_waterNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                // Water uses prefab child "3" for its icon.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("3").gameObject);
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                m_choiceObj.transform.SetParent(m_circleList[i].transform);
                if (m_waterNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                }
            }
            m_hideLineList.Add(m_hideLine);
        }
        // The butterfly run is last. Its offset adds the other three counts in a different order,
        // but the total, and so every angle, is the same.
        for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // With n = 10, 7 earlier slices and i = 0, Radius2 is -(1 + 14) * 18 + 90 = -180, the
            // middle of slice 7.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + (m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90f);
            m_hideLine.transform.SetParent(m_circleList[i + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]].transform);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90f);
            // The run's middle is the earlier slices plus half the butterfly count. With 3
            // butterflies after 7 others and n = 10, this gives -(3 + 14) * 18 + 90 = -216.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_butterflyNum[m_currentTest] + (m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / m_sum[m_currentTest] / 2) + 90f);
            if (m_butterflyNum[m_currentTest] > 1)
            {
                if (i == 0)
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_butterflyNum[m_currentTest] - 1)
                {
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
            }

            if (i == 0)
            {
                m_showNum = GameObject.Instantiate(m_showNumPrefab.transform.Find("0").Find("Bg").gameObject);
                m_showNum.GetComponent<SpriteRenderer>().enabled = false;
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_butterflyNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                // Butterflies use prefab child "0" for their icon.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("0").gameObject);
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                m_choiceObj.transform.SetParent(m_circleList[i].transform);
                if (m_butterflyNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                }
            }
            m_hideLineList.Add(m_hideLine);
        }

        // Level 0 builds a grid of icons to pick from plus edit buttons. Any level above 0 builds
        // a count legend and a second slice set. A negative level builds neither.
        if (m_currentLevel == 0)
        {
            // Each pass creates one icon for each of the four categories, so every category gets
            // 10 icons in two rows of five.
            for (int i = 0; i < 10; i++)
            {
                // 选项框
                m_choiceObjPrefab.transform.Find("2").localScale = new Vector3(0.8f, 0.8f, 1f);
                // The 0.8 scale is written to the prefab's child just before copying it, so every
                // copy starts at that scale.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("2").gameObject);
                // The name is the column index 0 to 9, matching the icon's position in its
                // category list.
                m_choiceObj.name = i.ToString();
                // Only the Bg child is shown; the icon's own sprite is disabled.
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                // Indexes 0 to 4 fill the top row of the category, and 5 to 9 fill the second row.
                if (i < 5)
                {
                    // The first and last icons in a row get narrower 0.85 colliders shifted 0.05
                    // toward the row's interior, so their hit areas don't reach past the row ends.
                    // Middle icons get 1-wide colliders.
                    if (i == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);

                    }
                    // x is -7.2 + i * (w + 0.25), where w is the rendered width of prefab child
                    // "2" and the same for all four categories. With w = 1, i = 4 lands at -2.2.
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 3f, 0f);
                }
                else
                {
                    if (i - 5 == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i - 5 == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);
                    }
                    // The second row restarts x with i - 5 and drops y by one icon height plus 0.1
                    // below the category's first row.
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 3f - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0f);
                }
                m_choiceObj.transform.SetParent(m_bg.transform);
                // Lists are filled in index order, so m_umbrellaList[i] is the icon named i.
                m_umbrellaList.Add(m_choiceObj);

                // Leaf rows start at y = 1, 2 units under the umbrella rows.
                m_choiceObjPrefab.transform.Find("1").localScale = new Vector3(0.8f, 0.8f, 1f);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("1").gameObject);
                m_choiceObj.name = i.ToString();
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                if (i < 5)
                {
                    if (i == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);

                    }
                    // The x spacing still comes from prefab child "2", so leaf columns line up
                    // with umbrella columns.
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 1f, 0f);
                }
                else
                {
                    if (i - 5 == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i - 5 == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);
                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 1f - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0f);
                }
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_leafList.Add(m_choiceObj);

                // Water rows start at y = -1.
                m_choiceObjPrefab.transform.Find("3").localScale = new Vector3(0.8f, 0.8f, 1f);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("3").gameObject);
                m_choiceObj.name = i.ToString();
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                if (i < 5)
                {
                    if (i == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);

                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), -1f, 0f);
                }
                else
                {
                    if (i - 5 == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i - 5 == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);
                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), -1f - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0f);
                }
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_waterList.Add(m_choiceObj);

                // Butterfly rows start at y = -3, the lowest of the four.
                m_choiceObjPrefab.transform.Find("0").localScale = new Vector3(0.8f, 0.8f, 1f);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("0").gameObject);
                m_choiceObj.name = i.ToString();
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                if (i < 5)
                {
                    if (i == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);

                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), -3f, 0f);
                }
                else
                {
                    if (i - 5 == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0.0f);
                    }
                    else if (i - 5 == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0.0f);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.0f, 0.0f);
                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), -3f - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0f);
                }
                m_choiceObj.transform.SetParent(m_bg.transform);
                m_butterflyList.Add(m_choiceObj);
            }
            // 编辑按钮
            for (int i = 0; i < 4; i++)
            {
                // This creates one button per category, named "0" to "3", from top to bottom in
                // the same umbrella, leaf, water, butterfly order as the rows.
                m_button = GameObject.Instantiate(m_buttonPrefab);
                m_button.name = i.ToString();
                m_button.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                // y steps down by 2, like the row starts 3, 1, -1 and -3, and is lowered by (h -
                // 0.1) / 2 to sit between the category's two rows. With h = 0.8, button 0 lands at
                // 3 - 0.35 = 2.65.
                m_button.transform.position = new Vector3(-7.7f, 3 - i * 2 - (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f) * 0.5f, 0f);
                m_button.transform.SetParent(m_bg.transform);
                m_buttonList.Add(m_button);
            }
        }
        else if (m_currentLevel > 0)
        {

            // m_index counts only the legend rows actually created, so a category with a zero
            // count leaves no gap.
            m_index = 0;
            // m_parent groups the legend entries and the "n =" label.
            m_parent = new GameObject("Parent");
            // Each legend entry is named by its category slot: "0" umbrella, "1" leaf, "2" water,
            // "3" butterfly. An entry exists only if its count is nonzero.
            if (m_umbrellaNum[m_currentTest] != 0)
            {
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("2").gameObject);
                m_choiceObj.name = "0";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_umbrellaNum[m_currentTest].ToString();
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                // Num is moved in world space before its entry is positioned; as a child, it then
                // moves together with the entry.
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0f, 0f);
                m_choiceObj.transform.SetParent(m_parent.transform);
                // With its collider and OnMouseAction disabled, this entry does not react to
                // clicks.
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                // y is -m_index * (h0 + 0.5), where h0 is the rendered height of prefab child "0".
                // With h0 = 1, rows fall at 0, -1.5, -3 and -4.5.
                m_choiceObj.transform.position = new Vector3(-6f, (-m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f)), 0f);
                m_choiceList.Add(m_choiceObj);
                m_index++;
            }
            if (m_leafNum[m_currentTest] != 0)
            {
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("1").gameObject);
                m_choiceObj.name = "1";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_leafNum[m_currentTest].ToString();
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0f, 0f);
                // The Bg behind the number is shown only when an earlier legend entry exists, so
                // the first row never shows it.
                if (m_umbrellaNum[m_currentTest] != 0)
                {
                    m_choiceObj.transform.Find("Num").Find("Bg").gameObject.SetActive(true);
                }
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                m_choiceObj.transform.SetParent(m_parent.transform);
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_choiceObj.transform.position = new Vector3(-6f, (-m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f)), 0f);
                m_choiceList.Add(m_choiceObj);
                m_index++;
            }
            if (m_waterNum[m_currentTest] != 0)
            {
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("3").gameObject);
                m_choiceObj.name = "2";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_waterNum[m_currentTest].ToString();
                // A water entry is never first unless both umbrella and leaf counts are zero,
                // which is what this check tests.
                if (m_umbrellaNum[m_currentTest] != 0 || m_leafNum[m_currentTest] != 0)
                {
                    m_choiceObj.transform.Find("Num").Find("Bg").gameObject.SetActive(true);
                }
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0f, 0f);
                m_choiceObj.transform.SetParent(m_parent.transform);
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_choiceObj.transform.position = new Vector3(-6f, (-m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f)), 0f);
                m_choiceList.Add(m_choiceObj);
                m_index++;
            }
            if (m_butterflyNum[m_currentTest] != 0)
            {
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("0").gameObject);
                m_choiceObj.name = "3";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_butterflyNum[m_currentTest].ToString();
                // The butterfly entry shows its Bg whenever any of the three earlier categories is
                // present.
                if (m_umbrellaNum[m_currentTest] != 0 || m_leafNum[m_currentTest] != 0 || m_waterNum[m_currentTest] != 0)
                {
                    m_choiceObj.transform.Find("Num").Find("Bg").gameObject.SetActive(true);
                }
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0f, 0f);
                m_choiceObj.transform.SetParent(m_parent.transform);
                m_choiceObj.transform.position = new Vector3(-6f, (-m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f)), 0f);
                m_choiceList.Add(m_choiceObj);
                m_index++;
            }
            // Builds a second set of n slices with sorting order 8, kept in m_hideCircleList and
            // left inactive at the end of each pass.
            for (int i = 0; i < m_sum[m_currentTest]; i++)
            {
                m_circleMesh = new CircleMesh();
                m_drawCircle = GameObject.Instantiate(m_drawCirclePrefab);
                m_drawCircle.name = (-360f / m_sum[m_currentTest] * i).ToString();
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000000 + 1;
                m_drawCircle.GetComponent<Renderer>().sortingOrder = 8;
                m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0f, 360f / m_sum[m_currentTest], 90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
                m_drawCircle.transform.position = new Vector3(0.03f, 0, 0);
                m_drawCircle.transform.SetParent(m_circle.transform);
                m_hideCircleList.Add(m_drawCircle);

                // The "Line" overlay carries the edges and middle ray of this slice, computed with
                // the same formulas as the guides above.
                m_hideCircle = GameObject.Instantiate(m_hideCirclePrefab);
                m_hideCircle.name = "Line";
                m_hideCircle.GetComponent<SpriteRenderer>().enabled = false;
                m_hideCircle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -i * (360f / m_sum[m_currentTest]) + 90f);
                m_hideCircle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / m_sum[m_currentTest]) + 90f);
                m_hideCircle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90f);
                // The overlay is parented to the slice, so it moves and hides with that slice.
                m_hideCircle.transform.SetParent(m_drawCircle.transform);
                // Each slice is moved to the Point under Radius2 of the guide with the same index,
                // shifted 0.03 in x. When the guides run out, the index wraps once by subtracting
                // their count, so the guides must number at least half of n, or the list index
                // goes out of range.
                if (i < m_hideLineList.Count)
                {
                    m_drawCircle.transform.position = new Vector3(0.03f + m_hideLineList[i].transform.Find("Radius2").Find("Point").position.x, m_hideLineList[i].transform.Find("Radius2").Find("Point").position.y, 0);
                }
                else
                {
                    m_drawCircle.transform.position = new Vector3(0.03f + m_hideLineList[i - m_hideLineList.Count].transform.Find("Radius2").Find("Point").position.x, m_hideLineList[i - m_hideLineList.Count].transform.Find("Radius2").Find("Point").position.y, 0);

                }
                // The child named Line is reset to the slice's own origin after the slice is
                // moved.
                m_drawCircle.transform.Find("Line").localPosition = Vector3.zero;
                // The slice and its overlay stay inactive until something activates them.
                m_drawCircle.SetActive(false);
            }
            // The "n =" label takes the next legend row after the last entry, using the final
            // m_index.
            m_sumNum = GameObject.Instantiate(m_sumNumPrefab);
            m_sumNum.name = "Sum";
            m_sumNum.GetComponent<TextMesh>().text = "n = ";
            m_sumNum.transform.position = new Vector3(-6f, (-m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f)), 0f);
            m_sumNum.transform.SetParent(m_parent.transform);
            // The child shows n itself, 0.69 to the right of the label, with font size 80 and
            // scale 1.25.
            m_sumNum0 = GameObject.Instantiate(m_sumNumPrefab);
            m_sumNum0.name = "Num";
            m_sumNum0.GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
            m_sumNum0.GetComponent<TextMesh>().fontSize = 80;
            m_sumNum0.transform.SetParent(m_sumNum.transform);
            m_sumNum0.transform.localPosition = new Vector3(0.69f, 0f, 0f);
            m_sumNum0.transform.localScale = new Vector3(1.25f, 1.25f, 0f);
            // BuildObject(1) is called only for levels above 0, after every list above is filled.
            BuildObject(1);
        }
    }
}
