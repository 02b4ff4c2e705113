/*
 * Builds the scene for one pie-chart fill test from per-test arrays indexed by m_currentTest. It
 * swaps the background sprite, moves the player and left beacon, and cuts a circle into m_sum
 * slices. For the four item groups, in the fixed order umbrella, leaf, water, butterfly, it hangs
 * hidden helper objects on consecutive slices; their Radius children mark slice edges and middles,
 * and a fraction label and a picture are placed on each non-empty group. Level 0 then lays out a
 * grid of forty selectable pictures and four row buttons under m_bg. Higher levels instead lay out
 * one count row per non-empty type, build a second hidden set of slices positioned from the
 * helpers, add an "n = sum" total, and call BuildObject(1). Every object goes into member lists
 * shared with the rest of the class, and the helper list must be complete before the second slice
 * set is built, because that set reads its positions from it.
 */
using UnityEngine;
using System;
using Vectrosity;

public partial class PieChartFillDataManager : SectionManager
{

    /// <summary>
    /// Appends to m_circleList, m_hideLineList, m_numList and the other lists and never clears
    /// them, so any clearing between builds has to happen outside this method.
    /// </summary>
    protected override void BuildSectionUI()
    {        base.ChangeiOSConfirmButton(false);
        // m_BGPrefab is a sprite assigned to the scene object named Background, and is a separate
        // field from m_bgPrefab below. GameObject.Find returns null when no active object has that
        // name, and the chained GetComponent call then throws.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // Only the player's height changes: x is kept, y becomes -3.68 and z is reset to 0.
        p_player.transform.position = new Vector3(p_player.transform.position.x,-3.68f,0);
        p_beaconLeft.transform.position = new Vector3(-11,0,0);

        // m_bg is the parent for every level-0 grid picture and button, so moving or destroying it
        // carries them all.
        m_bg = GameObject.Instantiate(m_bgPrefab);
        m_bg.name = "Bg";
        // m_circle is the common parent of both slice sets, so transforming it moves the whole
        // chart together.
        m_circle = GameObject.Instantiate(m_circlePrefab);
        m_circle.name = "Cicle";
        // The channels are written as 0-255 values divided by 255. An alpha of 100/255, about
        // 0.39, leaves the backing circle semi-transparent under the slices.
        m_circle.GetComponent<SpriteRenderer>().color = (Color)new Vector4(156/255f, 236 /255f, 253 / 255f, 100 / 255f);
        // One slice per unit of m_sum. With m_sum at 0 no slices exist, and any non-zero group
        // count below then indexes past m_circleList.
        for (int i = 0; i < m_sum[m_currentTest]; i++)
        {
            // A new CircleMesh is made for every slice, and m_circleMesh and m_drawCircle end the
            // loop holding only the last slice's objects.
            m_circleMesh = new CircleMesh();
            m_drawCircle = GameObject.Instantiate(m_drawCirclePrefab);
            // The name is the negative multiple of the slice step as text. With sum = 4 and i = 1
            // it is -(90) * 1, giving "-90".
            m_drawCircle.name = (-(360f / m_sum[m_currentTest]) * i).ToString();
            // Reading .material gives this renderer its own material instance, so the texture,
            // shader and queue set here affect only this slice.
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            // The second slice set uses the same render queue value, so the two sets are ordered
            // against each other by sortingOrder alone.
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;

            // Order 4 keeps these slices under the second set built at order 8 on higher levels.
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
            // Each slice spans 360/sum degrees; the start angle 90 - (i - sum + 1) * step makes
            // slice i = sum-1 begin at 90 degrees, so with sum = 4 the slices start at 180, 270, 0
            // and 90 degrees for i = 0..3. Changing this offset rotates every slice against the
            // radius lines placed later.
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0f, 360f / m_sum[m_currentTest], 90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
            m_drawCircle.transform.position = new Vector3(0.03f, 0, 0);
            // The MeshCollider is added disabled, so the slice cannot be hit by mouse raycasts
            // until something turns it on.
            m_drawCircle.AddComponent<MeshCollider>().enabled = false;
            m_drawCircle.AddComponent<OnMouseAction>().enabled = false;
            m_drawCircle.transform.parent = m_circle.transform;
            // Once the slice is parented, this localPosition replaces the world position set
            // above, leaving every slice 0.03 right of m_circle's origin.
            m_drawCircle.transform.localPosition = new Vector3(0.03f, 0, 0);
            // The list index equals the slice index i, and every group loop below relies on that
            // to find its slices.
            m_circleList.Add(m_drawCircle);
        }

        // The umbrella group takes slices 0..umbrellaNum-1, so every later group offsets its
        // indices by the counts before it. The four group counts must add up to no more than sum,
        // or m_circleList[...] indexing past the slice list throws.
        for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
        {
            // Each helper is a copy of the circle prefab with its sprite hidden; only its Radius
            // children and their Point markers are used.
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // Radius2 points at the middle of slice i: (2i+1) half-slices clockwise from 12
            // o'clock. With sum = 8, slice 0's middle is at -22.5 + 90 = 67.5 degrees.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // The helper is parented under slice i after Radius2 is set, so it follows that
            // slice's transform from here on.
            m_hideLine.transform.parent = m_circleList[i].transform;
            // Radius0 and Radius1 mark the slice's two edges. With sum = 4 and i = 1, Radius0 is
            // at -90 + 90 = 0 degrees and Radius1 at -180 + 90 = -90 degrees.
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i) * (360f / m_sum[m_currentTest]) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / m_sum[m_currentTest]) + 90);
            // Radius3 points at the middle of the whole group: umbrellaNum half-slices from 12
            // o'clock. With umbrellaNum = 3 and sum = 8, that is -3 * 22.5 + 90 = 22.5 degrees,
            // the centre of slices 0..2.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_umbrellaNum[m_currentTest]) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // Inside a group only the outer edges keep a radius line: the first slice hides its
            // trailing edge, the last hides its leading edge, middle slices hide both. A group of
            // one keeps both edges.
            if (m_umbrellaNum[m_currentTest] > 1)
            {
                // The first slice of the group keeps only its leading edge, Radius0.
                if (i == 0)
                {
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                }
                else if (i == m_umbrellaNum[m_currentTest] - 1)
                {
                    // The last slice keeps only its trailing edge, Radius1, which closes the
                    // group.
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
                else
                {
                    // A middle slice drops both edges, so no line splits the group.
                    m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
                    m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
                }
            }
            // The fraction label and picture are made once per group, on its first slice, so an
            // empty group gets neither.
            if (i == 0)
            {
                // The label is a copy of the prefab's "0"/"Bg" child with its own sprite hidden,
                // so only the Num0, Line and Num1 texts show. It is left at the scene root, not
                // under a slice.
                m_showNum = GameObject.Instantiate(m_showNumPrefab.transform.Find("0").Find("Bg").gameObject);
                m_showNum.GetComponent<SpriteRenderer>().enabled = false;
                // The label reads count over sum, e.g. 3 over 8 for three umbrella slices out of
                // eight.
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_umbrellaNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                // All three texts are forced to black, whatever colour the prefab gives them.
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                // The label and picture take their places from points on Radius3, so they sit on
                // the group's middle line whatever the group size.
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                // m_numList gets one label per non-empty group, in umbrella, leaf, water,
                // butterfly order. Empty groups are skipped, so a type's position in the list
                // shifts with the counts.
                m_numList.Add(m_showNum);
                // The umbrella picture comes from prefab child "2"; the other groups use "1" for
                // leaf, "3" for water and "0" for butterfly, the same mapping the grid and count
                // rows use.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("2").gameObject);
                // Point0 on Radius3 holds the picture and Point holds the label, so both lie on
                // the group's middle line at two distances.
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                // The picture is parented to the group's first slice; for umbrellas that is
                // slice i.
                m_choiceObj.transform.parent = m_circleList[i].transform;

                // A group of a single slice out of more than nine is too narrow for a full-size
                // picture, so it is shrunk to 0.6.
                if (m_umbrellaNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    // The scale is set after parenting, so 0.6 is relative to the slice's own
                    // scale.
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                }

            }
            // Helpers are appended in slice order. As long as the groups cover the slices from 0
            // without gaps, helper k belongs to slice k.
            m_hideLineList.Add(m_hideLine);
        }

        // Leaf helpers cover slices umbrellaNum through umbrellaNum + leafNum - 1, directly after
        // the umbrella group.
        for (int i = 0; i < m_leafNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // Same layout as the umbrella loop, shifted by umbrellaNum slices, which is
            // umbrellaNum * 2 half-slices.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + m_umbrellaNum[m_currentTest] * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // With umbrellaNum = 2, leaf helper 0 goes on slice 2.
            m_hideLine.transform.parent = m_circleList[i + m_umbrellaNum[m_currentTest]].transform;
            // Edges are shifted by umbrellaNum whole slices. With umbrellaNum = 2, sum = 8 and i =
            // 0, Radius0 is at -2 * 45 + 90 = 0 degrees and Radius1 at -45 degrees.
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90);
            // The group middle is leafNum half-slices past the umbrella group's end. With
            // umbrellaNum = 2, leafNum = 2 and sum = 8, it is at -(2 + 4) * 22.5 + 90 = -45
            // degrees.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_leafNum[m_currentTest] + m_umbrellaNum[m_currentTest] * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90);

            // Same edge-hiding rule as the umbrella group: only the group's outer edges keep a
            // line.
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
                // The leaf label reads leafNum over sum, built the same way as the umbrella label.
                m_showNum = GameObject.Instantiate(m_showNumPrefab.transform.Find("0").Find("Bg").gameObject);
                m_showNum.GetComponent<SpriteRenderer>().enabled = false;
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_leafNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                // Leaf pictures come from prefab child "1".
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("1").gameObject);
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                // The picture is parented to the leaf group's first slice, not to slice i.
                m_choiceObj.transform.parent = m_circleList[i + m_umbrellaNum[m_currentTest]].transform;

                // A single leaf slice out of more than nine gets the same 0.6 shrink.
                if (m_leafNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                }

            }
            // Leaf helpers follow the umbrella helpers in m_hideLineList.
            m_hideLineList.Add(m_hideLine);
        }

        // Water helpers take the slices after the leaf group, starting at umbrellaNum + leafNum.
        for (int i = 0; i < m_waterNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // Offset by umbrella and leaf counts; the water group follows the leaf group around
            // the circle.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + (m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // With umbrellaNum = 2 and leafNum = 2, water helper 0 goes on slice 4.
            m_hideLine.transform.parent = m_circleList[i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform;
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90);
            // With umbrella, leaf and water counts of 2 and sum = 8, Radius3 is at -(2 + 8) * 22.5
            // + 90 = -135 degrees, midway between the group's edges at -90 and -180.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_waterNum[m_currentTest] + (m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // Same rule as the earlier groups for keeping only the outer edge lines.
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
                // Water label: waterNum over sum.
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_waterNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                // Water pictures come from prefab child "3".
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("3").gameObject);
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                // Parented to the first water slice, at index umbrellaNum + leafNum.
                m_choiceObj.transform.parent = m_circleList[i + m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform;
                if (m_waterNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                }
            }
            // Water helpers follow the leaf helpers in the list.
            m_hideLineList.Add(m_hideLine);
        }

        // Butterfly helpers take the last group of slices. Their offset adds the same three counts
        // in a different order, which gives the same sum.
        for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
        {
            m_hideLine = GameObject.Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            // Offset by the three earlier counts; butterflies fill the slices after water.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + (m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // This index is the last group's start. If the four counts add up to more than sum,
            // this is where indexing runs off m_circleList.
            m_hideLine.transform.parent = m_circleList[i + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]].transform;
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * (360f / m_sum[m_currentTest]) + 90);
            // With every count at 2 and sum = 8, Radius3 is at -(2 + 12) * 22.5 + 90 = -225
            // degrees, midway between -180 and -270, the edges of slices 6 and 7.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_butterflyNum[m_currentTest] + (m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]) * 2) * (360f / (m_sum[m_currentTest] * 2)) + 90);
            // Same outer-edge rule for the butterfly group.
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
                // Butterfly label: butterflyNum over sum.
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_butterflyNum[m_currentTest].ToString();
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
                m_showNum.transform.Find("Num0").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Line").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.Find("Num1").GetComponent<TextMesh>().color = Color.black;
                m_showNum.transform.position = m_hideLine.transform.Find("Radius3").Find("Point").position;
                m_numList.Add(m_showNum);
                // Butterfly pictures come from prefab child "0".
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("0").gameObject);
                m_choiceObj.transform.position = m_hideLine.transform.Find("Radius3").Find("Point0").position;
                // Parented to the first butterfly slice.
                m_choiceObj.transform.parent = m_circleList[i + m_umbrellaNum[m_currentTest] + m_waterNum[m_currentTest] + m_leafNum[m_currentTest]].transform;
                if (m_butterflyNum[m_currentTest] == 1 && m_sum[m_currentTest] > 9)
                {
                    m_choiceObj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                }
            }
            // The last helpers appended; m_hideLineList now holds one helper per slice that
            // belongs to a group.
            m_hideLineList.Add(m_hideLine);
        }

        // Level 0 shows a grid of ten pictures per item type and a button for each type's row.
        // Higher levels show a list of counts with the total.
        if (m_currentLevel == 0)
        {
            // Each pass makes one picture of each of the four types, so each type list ends with
            // exactly ten entries, index i matching picture i.
            for (int i = 0; i < 10; i++)
            {

                // The scale is set on the prefab child itself, so it stays on that child for every
                // later Instantiate from it, including the group pictures made on the next build.
                m_choiceObjPrefab.transform.Find("2").localScale = new Vector3(0.8f, 0.8f, 1);
                // Pictures are named "0" to "9" by i. The same names repeat across the four type
                // lists, so a name alone does not tell which type a picture is.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("2").gameObject);
                m_choiceObj.name = i.ToString();
                // The Bg child is shown and the picture's own sprite is hidden, so only Bg and its
                // children are visible in the grid.
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                // Ten pictures are laid out as two rows of five. The first and last in a row get a
                // narrower collider pushed inward, so neighbouring colliders do not run past the
                // row's ends.
                if (i < 5)
                {
                    // End pictures get a width of 0.85 instead of 1, shifted 0.05 toward the row's
                    // inside; every collider is 0.72 high.
                    if (i == 0)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0.05f, 0);
                    }
                    else if(i == 4)
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(0.85f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(-0.05f, 0);
                    }
                    else
                    {
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    // Pictures are spaced by the width of prefab child "2" plus 0.25. All four
                    // types use this one width, so a type with a wider picture would overlap.
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 3, 0);
                }
                else
                {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    // The second row sits one picture height plus 0.1 below the first.
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f),
                        3 - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0);
                }
                // Setting transform.parent keeps the world position just computed, so the picture
                // stays where it was placed.
                m_choiceObj.transform.parent = m_bg.transform;
                // m_umbrellaList holds the ten umbrella pictures in index order.
                m_umbrellaList.Add(m_choiceObj);

                // As with child "2", this scales the prefab's leaf child itself, so the next
                // Instantiate from it, in this build or a later one, starts at 0.8.
                m_choiceObjPrefab.transform.Find("1").localScale = new Vector3(0.8f, 0.8f, 1);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("1").gameObject);
                m_choiceObj.name = i.ToString();
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                // Leaf pictures use the same two-row layout, in the band starting at y = 1.
                if (i < 5)
                {
                    if (i == 0)
                    {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    // Rows for the four types start at y = 3, 1, -1 and -3: each type's two rows
                    // fit in a 2-unit band.
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), 1, 0);
                }
                else
                {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    // The second leaf row sits at 1 minus one picture height minus 0.1.
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f),
                        1 - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0);
                }
                m_choiceObj.transform.parent = m_bg.transform;
                // m_leafList holds the ten leaf pictures in index order.
                m_leafList.Add(m_choiceObj);

                // Water pictures come from prefab child "3", also scaled on the prefab itself.
                m_choiceObjPrefab.transform.Find("3").localScale = new Vector3(0.8f, 0.8f, 1);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("3").gameObject);
                m_choiceObj.name = i.ToString();
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                if (i < 5)
                {
                    if (i == 0)
                    {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    // The water band starts at y = -1.
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), -1, 0);
                }
                else
                {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f),
                        -1 - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0);
                }
                m_choiceObj.transform.parent = m_bg.transform;
                // m_waterList holds the ten water pictures in index order.
                m_waterList.Add(m_choiceObj);

                // Butterfly pictures come from prefab child "0", also scaled on the prefab itself.
                m_choiceObjPrefab.transform.Find("0").localScale = new Vector3(0.8f, 0.8f, 1);
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("0").gameObject);
                m_choiceObj.name = i.ToString();
                m_choiceObj.transform.Find("Bg").gameObject.SetActive(true);
                m_choiceObj.GetComponent<SpriteRenderer>().enabled = false;
                if (i < 5)
                {
                    if (i == 0)
                    {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    // The butterfly band starts at y = -3, the lowest of the four.
                    m_choiceObj.transform.position = new Vector3(-7.2f + i * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f), -3, 0);
                }
                else
                {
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
                        m_choiceObj.GetComponent<BoxCollider2D>().size = new Vector3(1f, 0.72f);
                        m_choiceObj.GetComponent<BoxCollider2D>().offset = new Vector3(0, 0);
                    }
                    m_choiceObj.transform.position = new Vector3(-7.2f + (i - 5) * (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.x + 0.25f),
                        -3 - m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f, 0);
                }
                m_choiceObj.transform.parent = m_bg.transform;
                // m_butterflyList holds the ten butterfly pictures in index order.
                m_butterflyList.Add(m_choiceObj);
            }
            // Button i sits beside band i, so buttons "0" to "3" stand for umbrella, leaf, water
            // and butterfly, the same order as the count-row names on higher levels.
            for (int i = 0; i < 4; i++)
            {
                m_button = GameObject.Instantiate(m_buttonPrefab);
                m_button.name = i.ToString();
                // The buttons use the same 0.8 scale as the grid pictures.
                m_button.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                // One button per type, stepping down 2 units in the same way as the picture bands
                // and centred on the band's two rows.
                m_button.transform.position = new Vector3(-7.7f, 3 - (i * 2) - (m_choiceObjPrefab.transform.Find("2").GetComponent<Renderer>().bounds.size.y - 0.1f) * 0.5f, 0);
                // Buttons are parented to m_bg along with the pictures.
                m_button.transform.parent = m_bg.transform;
                m_buttonList.Add(m_button);
            }
        }
        else if (m_currentLevel > 0)
        {
            // m_index counts the rows placed so far; only non-zero types get a row, so the rows
            // stay packed with no gaps.
            m_index = 0;
            // Reached only for a level above 0; a negative m_currentLevel builds neither the grid
            // nor these rows. This new object, named Parent, holds the count rows and the total.
            m_parent = new GameObject("Parent");
            if (m_umbrellaNum[m_currentTest] != 0)
            {
                // The row name is fixed by type ("0" umbrella, "1" leaf, "2" water, "3" butterfly)
                // and does not depend on how many rows come before it.
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("2").gameObject);
                m_choiceObj.name = "0";
                // The row shows the group's count, centred through the MiddleCenter anchor.
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_umbrellaNum[m_currentTest].ToString();
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                // Num is placed in world space while the row still sits where Instantiate put it;
                // the row's later move carries Num along as its child.
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0, 0);
                m_choiceObj.transform.parent = m_parent.transform;
                // The umbrella row's collider and OnMouseAction are turned off, so this row does
                // not take clicks.
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                // Each row is one picture height of prefab child "0" plus 0.5 below the one
                // before.
                m_choiceObj.transform.position = new Vector3(-6, 0 - m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f), 0);
                m_choiceList.Add(m_choiceObj);
                // m_index only grows when a row is made, so the next row and the total fill the
                // next free slot.
                m_index++;
            }
            if (m_leafNum[m_currentTest] != 0)
            {
                // Leaf row from prefab child "1", named "1".
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("1").gameObject);
                m_choiceObj.name = "1";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_leafNum[m_currentTest].ToString();
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0, 0);
                // The Num background is shown only when a row is drawn above this one.
                if (m_umbrellaNum[m_currentTest] != 0)
                {
                    m_choiceObj.transform.Find("Num").Find("Bg").gameObject.SetActive(true);
                }
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                m_choiceObj.transform.parent = m_parent.transform;
                // The leaf row is also made non-clickable.
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                // With the umbrella row present, the leaf row uses m_index = 1 and sits one row
                // step below y = 0.
                m_choiceObj.transform.position = new Vector3(-6, 0 - m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f), 0);
                m_choiceList.Add(m_choiceObj);
                m_index++;
            }
            if (m_waterNum[m_currentTest] != 0)
            {
                // Water row from prefab child "3", named "2".
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("3").gameObject);
                m_choiceObj.name = "2";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_waterNum[m_currentTest].ToString();
                // The Num background shows if any earlier row was drawn.
                if (m_umbrellaNum[m_currentTest] != 0 || m_leafNum[m_currentTest] != 0)
                {
                    m_choiceObj.transform.Find("Num").Find("Bg").gameObject.SetActive(true);
                }
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0, 0);
                m_choiceObj.transform.parent = m_parent.transform;
                // The water row is made non-clickable like the first two.
                m_choiceObj.GetComponent<BoxCollider2D>().enabled = false;
                m_choiceObj.GetComponent<OnMouseAction>().enabled = false;
                m_choiceObj.transform.position = new Vector3(-6, 0 - m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f), 0);
                m_choiceList.Add(m_choiceObj);
                m_index++;
            }
            // Unlike the other rows, the butterfly row keeps its collider and OnMouseAction
            // enabled.
            if (m_butterflyNum[m_currentTest] != 0)
            {
                // Butterfly row from prefab child "0", named "3".
                m_choiceObj = GameObject.Instantiate(m_choiceObjPrefab.transform.Find("0").gameObject);
                m_choiceObj.name = "3";
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().text = m_butterflyNum[m_currentTest].ToString();
                // Same rule: the background shows when any of the three earlier types has a row.
                if (m_umbrellaNum[m_currentTest] != 0 || m_leafNum[m_currentTest] != 0 || m_waterNum[m_currentTest] != 0)
                {
                    m_choiceObj.transform.Find("Num").Find("Bg").gameObject.SetActive(true);
                }
                m_choiceObj.transform.Find("Num").GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                m_choiceObj.transform.Find("Num").position = new Vector3(0.8f, 0, 0);
                m_choiceObj.transform.parent = m_parent.transform;
                // The row step is always measured from prefab child "0", whatever picture the row
                // uses.
                m_choiceObj.transform.position = new Vector3(-6, 0 - m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f), 0);
                m_choiceList.Add(m_choiceObj);
                // After this, m_index equals the number of non-empty types, 0 to 4.
                m_index++;
            }

            // A second set of slices is built at sorting order 8, above the order-4 slices, and
            // starts hidden.
            for (int i = 0; i < m_sum[m_currentTest]; i++)
            {
                // This set gets no MeshCollider or OnMouseAction, unlike the first set.
                m_circleMesh = new CircleMesh();
                m_drawCircle = GameObject.Instantiate(m_drawCirclePrefab);
                m_drawCircle.name = (-(360f / m_sum[m_currentTest]) * i).ToString();
                // Same texture, shader and render queue as the first set, each on its own material
                // instance.
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;

                m_drawCircle.GetComponent<Renderer>().sortingOrder = 8;
                // Same angle formula as the first set, so slice i here covers the same arc as
                // m_circleList[i].
                m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0f, 360f / m_sum[m_currentTest],
                    90f - (i - m_sum[m_currentTest] + 1) * (360f / m_sum[m_currentTest]));
                m_drawCircle.transform.position = new Vector3(0.03f, 0, 0);
                // Parented to m_circle; its final world position is set further down.
                m_drawCircle.transform.parent = m_circle.transform;
                // m_hideCircleList index i matches slice i of m_circleList.
                m_hideCircleList.Add(m_drawCircle);

                // Each hidden slice carries a Line object from m_hideCirclePrefab with its sprite
                // off, angled with the group-free formulas for slice i.
                m_hideCircle = GameObject.Instantiate(m_hideCirclePrefab);
                m_hideCircle.name = "Line";
                m_hideCircle.GetComponent<SpriteRenderer>().enabled = false;
                // With sum = 8 and i = 2, Radius0 is at 0 degrees, Radius1 at -45 and Radius2 at
                // -(5) * 22.5 + 90 = -22.5, the slice's middle.
                m_hideCircle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i) * (360f / m_sum[m_currentTest]) + 90);
                m_hideCircle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / m_sum[m_currentTest]) + 90);
                m_hideCircle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1) * (360f / (m_sum[m_currentTest] * 2)) + 90);
                // Once parented, the Line moves with the slice when the slice is repositioned
                // below.
                m_hideCircle.transform.parent = m_drawCircle.transform;

                // Each hidden slice is moved to the middle point of a helper's Radius2. Past the
                // helper count it wraps back to helper 0, so m_hideLineList must not be empty or
                // this indexing throws.
                if (i < m_hideLineList.Count)
                {
                    // The slice is moved to the world position of helper i's Radius2 Point, plus
                    // 0.03 in x and with z = 0.
                    m_drawCircle.transform.position = new Vector3(0.03f + m_hideLineList[i].transform.Find("Radius2").Find("Point").position.x, m_hideLineList[i].transform.Find("Radius2").Find("Point").position.y, 0);
                }
                else
                {
                    // With 8 slices and 6 helpers, slices 6 and 7 use helpers 0 and 1. i - Count
                    // must stay below Count, so there must be at least half as many helpers as
                    // slices.
                    m_drawCircle.transform.position = new Vector3(0.03f + m_hideLineList[i - m_hideLineList.Count].transform.Find("Radius2").Find("Point").position.x, m_hideLineList[i - m_hideLineList.Count].transform.Find("Radius2").Find("Point").position.y, 0);
                }
                // Resets the Line child to the slice's origin after the move.
                m_drawCircle.transform.Find("Line").localPosition = Vector3.zero;
                // These slices stay inactive until turned on elsewhere.
                m_drawCircle.SetActive(false);
            }
            // The total row reads "n = " followed by the sum.
            m_sumNum = GameObject.Instantiate(m_sumNumPrefab);
            m_sumNum.name = "Sum";
            m_sumNum.GetComponent<TextMesh>().text = "n = ";
            // The total row takes the next free row index, right under the last count.
            m_sumNum.transform.position = new Vector3(-6, 0 - m_index * (m_choiceObjPrefab.transform.Find("0").GetComponent<Renderer>().bounds.size.y + 0.5f), 0);
            // The total is parented to Parent like the count rows, so they move together.
            m_sumNum.transform.parent = m_parent.transform;

            m_sumNum0 = GameObject.Instantiate(m_sumNumPrefab);
            m_sumNum0.name = "Num";
            // The number shows m_sum for the current test.
            m_sumNum0.GetComponent<TextMesh>().text = m_sum[m_currentTest].ToString();
            // Font size 80 and the 1.25 scale below make the number larger than the "n = " text.
            m_sumNum0.GetComponent<TextMesh>().fontSize = 80;
            m_sumNum0.transform.parent = m_sumNum.transform;
            // The number follows the "n = " text as a child, so it moves with it.
            m_sumNum0.transform.localPosition = new Vector3(0.69f, 0, 0);
            m_sumNum0.transform.localScale = new Vector3(1.25f, 1.25f, 0);
            // Called only on levels above 0, once all rows, slices and the total exist.
            BuildObject(1);
        }
    }
}
