/*
 * Plays the answer check for a pie chart built from collected pictures of four kinds: umbrella,
 * leaf, water and butterfly. MyAnimation makes one helper line per entry of the four kind lists
 * and Sum wedge meshes, flies each picture onto its wedge and tints the wedges by kind. It then
 * compares each kind's count with the current test. After each kind, m_hideCircleList is trimmed
 * from the front, and in the wrong-answer path m_sumList and m_tempLineList with it, so the next
 * kind starts at index 0. m_hideLineList and m_circleList supply target angles and group centres,
 * and both outcomes set m_currentTestIsCorrect and call Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PieChartFillDataManager : SectionManager
{
    /// <summary>
    /// Coroutine that lays the collected pictures out as Sum equal slices, then checks each kind's
    /// count against the current test. A full match merges each kind into one slice and raises the
    /// chart. Otherwise wrong slices fall away, the markers move to the leftmost fallen slice, and
    /// Finish runs with m_currentTestIsCorrect false. Sum must be above zero, because every angle
    /// divides 360 by it.
    /// </summary>
    private IEnumerator MyAnimation(int Sum)
    {
        // The player and the left marker are parked at fixed spots while the chart animates. The
        // wrong-answer ending moves both again to new spots, and the right-answer ending leaves
        // them here.
        p_player.transform.position = new Vector3(-4.7f, -3.68f, 0);
        p_beaconLeft.transform.position = new Vector3(-10, 0, 0);

        // Only at level 0, m_sumList is regrouped into umbrella, leaf, water, butterfly order.
        // Later steps pair m_sumList[i] with slice i, so this grouping sets which slice each
        // picture flies to.
        if (m_currentLevel == 0)
        {
            // Each temporary list gathers one kind in the order its pictures appear in m_sumList,
            // so order within a kind is kept. For example, m_sumList [leafA, umbrellaB, leafC]
            // becomes [umbrellaB, leafA, leafC] after the rebuild.
            List<GameObject> m_tempList0 = new List<GameObject>();
            List<GameObject> m_tempList1 = new List<GameObject>();
            List<GameObject> m_tempList2 = new List<GameObject>();
            List<GameObject> m_tempList3 = new List<GameObject>();
            // A picture held twice in one kind list is added twice here, so m_sumList can grow
            // past its old length.
            for (int i = 0; i < m_sumList.Count; i++)
            {
                // A picture that sits in none of the four kind lists matches no test here, so the
                // rebuild below drops it from m_sumList.
                for (int j = 0; j < m_umbrellaList.Count; j++)
                {
                    // Pictures are compared with Unity's == operator on the GameObject, so the
                    // same instance must be held by both lists. A copy of a picture would not
                    // match.
                    if (m_umbrellaList[j] == m_sumList[i])
                    {
                        m_tempList0.Add(m_sumList[i]);
                    }
                }
                for (int j = 0; j < m_leafList.Count; j++)
                {
                    if (m_leafList[j] == m_sumList[i])
                    {
                        m_tempList1.Add(m_sumList[i]);
                    }
                }
                for (int j = 0; j < m_waterList.Count; j++)
                {
                    if (m_waterList[j] == m_sumList[i])
                    {
                        m_tempList2.Add(m_sumList[i]);
                    }
                }
                for (int j = 0; j < m_butterflyList.Count; j++)
                {
                    if (m_butterflyList[j] == m_sumList[i])
                    {
                        m_tempList3.Add(m_sumList[i]);
                    }
                }
            }
            // Rebuilding in place keeps the same list instance, so other holders of m_sumList see
            // the new order.
            m_sumList.Clear();
            // The four groups are appended in turn. With 2 umbrellas, 1 leaf and 1 water, slots 0
            // and 1 hold umbrellas, slot 2 the leaf and slot 3 the water.
            for (int i = 0; i < m_tempList0.Count; i++)
            {
                m_sumList.Add(m_tempList0[i]);
            }
            for (int i = 0; i < m_tempList1.Count; i++)
            {
                m_sumList.Add(m_tempList1[i]);
            }
            for (int i = 0; i < m_tempList2.Count; i++)
            {
                m_sumList.Add(m_tempList2[i]);
            }
            for (int i = 0; i < m_tempList3.Count; i++)
            {
                m_sumList.Add(m_tempList3[i]);
            }
            // The temporary lists are local and are emptied once their contents have been copied
            // into m_sumList.
            m_tempList0.Clear();
            m_tempList1.Clear();
            m_tempList2.Clear();
            m_tempList3.Clear();
        }

        // One helper line object is made per picture. Each kind's group starts where the kinds
        // before it end: umbrella, then water, then leaf, then butterfly. Radius0 and Radius1 mark
        // slice i's edges, Radius2 its middle, and Radius3 the middle of the whole kind group. For
        // Sum = 8 and i = 1: the edges sit at -45+90 = 45 and -90+90 = 0 degrees, and the middle
        // at -67.5+90 = 22.5.
        m_parent0 = new GameObject("m_parent0");

        // Lines are made from the kind list counts and not from m_sumList. m_tempLineList gains
        // umbrella + water + leaf + butterfly entries, appended after anything it already holds,
        // and later steps read it by index.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            // Each helper is a copy of the circle prefab with its own sprite hidden and its two
            // edge radii switched off. Radius2 and Radius3 are left as they are and are read later
            // for positions and angles.
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            // Radius2 bisects slice i: (2i+1) half-slices of 360/(2*Sum) each.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1) * (360f / (2 * Sum)) + 90);
            // Transform.Find still finds a child after SetActive(false), so the hidden edge radii
            // still get slice i's bounds.
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -i * (360f / Sum) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / Sum) + 90);
            // Radius3 points to the middle of all umbrella slices. With 3 umbrellas and Sum = 8
            // that is -3*22.5+90 = 22.5 degrees.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -m_umbrellaList.Count * (360f / (2 * Sum)) + 90);
            // m_hideLine only ever points at the newest helper. Later steps reach the helpers
            // through m_tempLineList.
            m_tempLineList.Add(m_hideLine);
            // SetParent keeps the helper's world pose here. m_parent0 only groups the helpers and
            // does not move them.
            m_hideLine.transform.SetParent(m_parent0.transform);
        }
        // Water slices start after all umbrella slices, so every angle is offset by
        // m_umbrellaList.Count whole slices.
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            // Offsets are doubled because the Radius2 and Radius3 angles count half-slices. Each
            // earlier slice spans two of them.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + m_umbrellaList.Count * 2) * (360f / (2 * Sum)) + 90);
            // With 3 umbrellas and Sum = 8, water i = 0 spans -3*45+90 = -45 to -4*45+90 = -90
            // degrees, and its Radius2 is -(1+6)*22.5+90 = -67.5, the middle of that span.
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaList.Count) * (360f / Sum) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaList.Count) * (360f / Sum) + 90);
            // With 2 waters after 3 umbrellas and Sum = 8, Radius3 is -(2+6)*22.5+90 = -90. That
            // is halfway between the water group's edges at -45 and -135.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_waterList.Count + m_umbrellaList.Count * 2) * (360f / (2 * Sum)) + 90);
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);
        }
        for (int i = 0; i < m_leafList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            // This group order (umbrella, water, leaf) differs from the umbrella, leaf, water
            // order used in the mesh colouring below.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + (m_umbrellaList.Count + m_waterList.Count) * 2) * (360f / (2 * Sum)) + 90);
            // Leaf slices start after umbrellas and waters. With 3 umbrellas, 2 waters and Sum =
            // 8, leaf i = 0 spans -5*45+90 = -135 to -6*45+90 = -180 degrees.
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaList.Count + m_waterList.Count) * (360f / Sum) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaList.Count + m_waterList.Count) * (360f / Sum) + 90);
            // For 2 leaves in that layout, Radius3 is -(2+10)*22.5+90 = -180. That is the middle
            // of the leaf group, which runs from -135 to -225.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_leafList.Count + (m_umbrellaList.Count + m_waterList.Count) * 2) * (360f / (2 * Sum)) + 90);
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);
        }
        // Butterfly slices come last, offset by the umbrella, water and leaf counts together.
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1 + (m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * 2) * (360f / (2 * Sum)) + 90);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -(i + m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * (360f / Sum) + 90);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1 + m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * (360f / Sum) + 90);
            // For a group of one slice, Radius3 equals Radius2. With counts 3, 2 and 2 before it
            // and Sum = 8, both are -(1+14)*22.5+90 = -247.5.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0, 0, -(m_butterflyList.Count + (m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * 2) * (360f / (2 * Sum)) + 90);
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);
        }

        // Builds one wedge mesh per slice. The mesh object's name holds its start angle, and
        // float.Parse reads it back later when a wrong slice is turned upright.
        for (int i = 0; i < Sum; i++)
        {
            // A new CircleMesh is made for every wedge. Only the mesh its CreateMesh returns is
            // kept, on the wedge's MeshFilter.
            m_circleMesh = new CircleMesh();

            m_drawCircle = Instantiate(m_drawCirclePrefab);
            // The name is -(360/Sum)*i. For Sum = 8 and i = 2 it is "-90".
            m_drawCircle.name = (-(360f / Sum) * i).ToString();
            // Renderer.material gives each wedge its own material copy. That is why the later
            // SetColor calls tint one wedge only and not every wedge sharing the prefab material.
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            // Material queue and sortingOrder 8 put the wedges above the ordinary sprites. The
            // loop further down then re-sorts them per slice.
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 8;
            // Wedge of radius 2.048 with 50 segments, spanning one slice. The start angle
            // 90-(i-Sum+1)*(360/Sum) is counted from the last slice backwards.
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0f, (360f / Sum), 90f - (i - Sum + 1) * (360f / Sum));
            // This first position only places the wedge while the Line child is attached. It is
            // replaced once the wedge moves onto its helper line.
            m_drawCircle.transform.position = new Vector3(0.03f, 0, 0);
            // Wedges start as children of m_circle. In the right-answer ending, the one-unit rise
            // of m_circle carries every wedge still parented there.
            m_drawCircle.transform.SetParent(m_circle.transform);
            m_hideCircleList.Add(m_drawCircle);

            // The Line child repeats slice i's edge and middle angles on the wedge. It uses plain
            // index i with no kind offsets, unlike the helper lines above.
            m_hideCircle = Instantiate(m_hideCirclePrefab);
            m_hideCircle.name = ("Line");
            m_hideCircle.GetComponent<SpriteRenderer>().enabled = false;
            m_hideCircle.transform.Find("Radius0").localEulerAngles = new Vector3(0, 0, -i * (360f / Sum) + 90);
            m_hideCircle.transform.Find("Radius1").localEulerAngles = new Vector3(0, 0, -(i + 1) * (360f / Sum) + 90);
            m_hideCircle.transform.Find("Radius2").localEulerAngles = new Vector3(0, 0, -(2 * i + 1) * (360f / (2 * Sum)) + 90);
            // Line is parented right after the wedge is made, before any picture, which makes it
            // child 0 of the wedge when the sorting loop reads GetChild(0) and GetChild(1).
            m_hideCircle.transform.SetParent(m_drawCircle.transform);
            // Moves the wedge onto the middle point of helper line i. m_tempLineList needs at
            // least Sum entries, or this index is out of range.
            m_drawCircle.transform.position = new Vector3(0.03f + m_tempLineList[i].transform.Find("Radius2").Find("Point").position.x, m_tempLineList[i].transform.Find("Radius2").Find("Point").position.y, 0);
            // Keeps the child "Line" on the wedge origin after the wedge moves.
            m_drawCircle.transform.Find("Line").localPosition = Vector3.zero;
            // Wedges stay hidden until their kind's loop turns them on after the flight. A wedge
            // whose index is past the four lists' combined count is never turned on in this
            // method.
            m_drawCircle.SetActive(false);
        }
        // Sends picture i to the middle point of slice i's Line and halves its scale. m_sumList
        // must not be longer than m_hideCircleList.
        for (int i = 0; i < m_sumList.Count; i++)
        {
            // Picture i is paired with wedge i by index only. This is why the order of m_sumList
            // decides which wedge, and so which colour, each picture lands on.
            iTween.MoveTo(m_sumList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position, "time", 0.8f, "EaseType", "linear"));
            // The 0.8 s halving of scale runs alongside the 0.8 s move, so both finish at the same
            // moment.
            iTween.ScaleTo(m_sumList[i], iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.8f, "EaseType", "linear"));
        }
        // Waits for the 0.8 s move to end before parenting, so the pictures do not jump.
        yield return new WaitForSeconds(0.8f);
        // From here the slice order is umbrella, leaf, water, butterfly. This order must match the
        // grouping of m_sumList above.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            // The kind colour goes into the shader's _MainColor on this wedge's own material copy.
            // Umbrella wedges take indexes 0 to m_umbrellaList.Count - 1.
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 204, 165, 255));

            // Parenting the picture to its wedge lets later moves and rotations of the wedge carry
            // the picture. The sprite is hidden and its "Bg" version shown instead.
            m_umbrellaList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_umbrellaList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_umbrellaList[i].transform.Find("Bg").gameObject.SetActive(true);
        }

        for (int i = 0; i < m_leafList.Count; i++)
        {
            // Leaf wedges follow the umbrella ones. With 3 umbrellas, leaf i = 0 takes wedge 3.
            m_hideCircleList[i + m_umbrellaList.Count].SetActive(true);
            m_hideCircleList[i + m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 192, 255));

            m_leafList[i].transform.SetParent(m_hideCircleList[i + m_umbrellaList.Count].transform);
            m_leafList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_leafList[i].transform.Find("Bg").gameObject.SetActive(true);
        }

        for (int i = 0; i < m_waterList.Count; i++)
        {
            // Water wedges follow umbrellas and leaves. With 3 umbrellas and 2 leaves, water i = 0
            // takes wedge 5.
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count].SetActive(true);
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(55, 190, 195, 255));

            m_waterList[i].transform.SetParent(m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count].transform);
            m_waterList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_waterList[i].transform.Find("Bg").gameObject.SetActive(true);
        }

        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            // Butterfly wedges take the indexes after the first three kinds' counts combined.
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].SetActive(true);
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 189, 255));

            m_butterflyList[i].transform.SetParent(m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].transform);
            m_butterflyList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_butterflyList[i].transform.Find("Bg").gameObject.SetActive(true);
        }

        // Each slice takes three sortingOrder steps: wedge, then its Line children, then the
        // picture's Bg. So slice i+1 draws over all of slice i. Child 0 must be the Line and child
        // 1 the picture.
        for (int i = 0; i < m_hideCircleList.Count; i++)
        {
            // Slice 0 gets orders 12, 13 and 14, and slice 1 gets 15, 16 and 17. Every slice's
            // layers sit above the sortingOrder 8 set at creation.
            m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 12 + i * 3;
            // All children of the Line get the same order, so its radii draw as one layer between
            // the wedge and the picture.
            for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
            {
                m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 13 + i * 3;
            }
            m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 14 + i * 3;
        }

        // A short pause lets the coloured chart show before the answer is judged.
        yield return new WaitForSeconds(0.3f);

        // The answer is right only when all four counts match the test exactly.
        if (m_umbrellaList.Count == m_umbrellaNum[m_currentTest] && m_leafList.Count == m_leafNum[m_currentTest] && m_waterList.Count == m_waterNum[m_currentTest] && m_butterflyList.Count == m_butterflyNum[m_currentTest])
        {
            // Each kind's slices slide into the centre point one after another. The first wedges
            // in m_hideCircleList are always the current kind, because each pass removes its own
            // entries from the front afterwards.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Every wedge of the kind slides to the same point on m_circle. Wedges already sit
                // where their slice belongs, so moving them together closes the gaps between them.
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            // With no pictures of a kind, no time is spent on it.
            if (m_umbrellaList.Count > 0)
            {
                // 0.55 s is a little longer than the 0.5 s slide, so the slide has ended before
                // the edges are hidden.
                yield return new WaitForSeconds(0.55f);
            }
            // With two or more slices, the inner radius lines are hidden so the group reads as one
            // slice. The first keeps its start edge and the last keeps its end edge.
            if (m_umbrellaList.Count > 1)
            {
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // With 3 slices, slice 0 keeps only Radius0, slice 2 keeps only Radius1, and
                    // slice 1 keeps neither, so only the group's outer edges stay drawn.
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

                    // With 3 umbrella slices at indexes 0 to 2, the last picture's Bg has order
                    // 14+2*3 = 20, so the kept picture gets 23, above every layer of slice 2.
                    if (i == 0)
                    {
                        // The first picture moves to the middle of the kind's whole group, and the
                        // others are hidden. Index 0 is the first helper line of the kind.
                        m_umbrellaList[i].transform.position = m_circleList[0].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        // Draws the kept picture above the last wedge of its kind.
                        m_umbrellaList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_umbrellaList[m_umbrellaList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 3;
                    }
                    else
                    {
                        // The hidden pictures stay parented to their wedges. Only one picture per
                        // kind is left showing.
                        m_umbrellaList[i].SetActive(false);
                    }
                }
            }
            // Drops this kind's wedges from the front so the next kind starts at index 0.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Remove takes the first match, which is index 0 as long as no wedge appears twice
                // in the list. The loop count comes from m_umbrellaList, which is not changed
                // here.
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }



            // After the umbrella removals, index 0 of m_hideCircleList is the first leaf wedge.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_leafList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            if (m_leafList.Count > 1)
            {
                for (int i = 0; i < m_leafList.Count; i++)
                {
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
                        // The leaf group starts after m_umbrellaNum slices. Because the counts
                        // matched, this equals the umbrella count.
                        m_leafList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_leafList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_leafList[m_leafList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 3;
                    }
                    else
                    {
                        m_leafList[i].SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }



            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_waterList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            if (m_waterList.Count > 1)
            {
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
                        // The water group's centre sits after the expected umbrella and leaf
                        // slices. With 2 umbrellas and 1 leaf expected, it is read from
                        // m_circleList[3].
                        m_waterList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_waterList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_waterList[m_waterList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 3;
                    }
                    else
                    {
                        m_waterList[i].SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }



            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
            }
            if (m_butterflyList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            if (m_butterflyList.Count > 1)
            {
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
                        // The butterfly group's centre index is the first three expected counts
                        // added together.
                        m_butterflyList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_butterflyList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_butterflyList[m_butterflyList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 3;
                    }
                    else
                    {
                        m_butterflyList[i].SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            // This pause comes after the last kind's merge, so every group has finished before the
            // labels are moved.
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < m_numList.Count; i++)
            {
                m_numList[i].transform.SetParent(m_circle.transform);
            }
            // Number labels are parented to the chart first so they rise with it by one unit.
            iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);
            // Finish runs only after the 0.5 s rise wait, so the chart has reached its raised
            // position by then.
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // Extra pictures of a kind: the first m_umbrellaNum slices merge into the centre and
            // the rest are marked as errors.
            if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
            {
                // With 4 umbrellas given and 2 expected, wedges 0 and 1 slide to the centre and
                // merge, and wedges 2 and 3 are handled as extras below.
                for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > 0)
                {
                    // 0.51 s leaves a little margin after the 0.5 s move, so the tween has ended.
                    yield return new WaitForSeconds(0.51f);
                }
                for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
                {
                    // In the wrong-answer path, both edges are hidden even on the first and last
                    // slice. This differs from the right-answer path.
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_umbrellaNum[m_currentTest] - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        // The kept picture goes to the centre of the umbrella group read from
                        // m_circleList[0]. Its Bg world rotation is then cleared, so it stands
                        // upright whatever its wedge's angle.
                        m_umbrellaList[i].transform.position = m_circleList[0].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        // Here the kept picture is raised by 1 and not 3, and it is reset to scale
                        // 0.8 and no rotation.
                        m_umbrellaList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_umbrellaList[m_umbrellaList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_umbrellaList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_umbrellaList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_umbrellaList[i].SetActive(false);
                    }
                }

                // Pictures past the expected count stay visible and parented to their wedges, so
                // they turn and fall with them. For a wedge named "-90", the target z is 90+90 =
                // 180.
                for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
                {
                    // Turns the wedge back by its start angle from the name, so each extra slice
                    // rotates upright before falling. The name must still parse as a float.
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    // m_errorList only gains entries in this method, and nothing here clears it.
                    // Its entries are sorted by x at the end to place the middle marker.
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
                {
                    // The wait matches the 0.5 s upright turn, so the fall starts only once each
                    // extra wedge stands upright.
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
                {
                    // Drops the extra slices to y = -5.1 and off the chart.
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_umbrellaList.Count == m_umbrellaNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // This branch runs when the umbrella count is right but the total Sum is below the
                // test's m_sum. Every umbrella slice is then swung, turned upright, added to
                // m_errorList and dropped.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // Parenting to one helper line's Radius2 lets a single rotation swing all the
                    // slices of this kind together.
                    m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
                }
                // The same tween is started once per picture on one object. The target does not
                // change, so the result is the same as starting it once.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // The target is the Radius2 angle of m_hideLineList[0]. That list must hold at
                    // least one entry.
                    iTween.RotateTo(m_tempLineList[0].transform.Find("Radius2").gameObject, iTween.Hash("z", m_hideLineList[0].transform.Find("Radius2").localEulerAngles.z, "time", 0.5f, "EaseType", "linear"));
                }
                // Waits for the 0.5 s swing, so the wedges have reached their new angle before
                // each one turns upright.
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // The name-based angle gives every umbrella wedge its own upright turn, and every
                // one of them is marked as an error.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // No wait follows this fall. The 0.3 s pause after the removals below overlaps
                    // the 0.6 s drop.
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
            }
            else
            {
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
                }
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    iTween.RotateTo(m_tempLineList[0].transform.Find("Radius2").gameObject, iTween.Hash("z", m_hideLineList[0].transform.Find("Radius2").localEulerAngles.z, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // The slide to the centre starts after the swing, so the wedges move from
                    // their turned positions.
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // Every given umbrella slice merges here, so the edge hiding and picture choice
                // run over the whole list and not over the expected count.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_umbrellaList.Count - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        // Like the extra-picture branch, the kept picture is reset to scale 0.8
                        // with an upright Bg and raised one order above the last umbrella picture.
                        m_umbrellaList[i].transform.position = m_circleList[0].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_umbrellaList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_umbrellaList[m_umbrellaList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_umbrellaList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_umbrellaList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_umbrellaList[i].SetActive(false);
                    }
                }
            }
            // Removes the umbrella entries from all three lists together, keeping index i pointing
            // at the same slice, picture and helper line.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                // Each pass removes index 0 of all three lists. After m_umbrellaList.Count passes,
                // index 0 of each list is the first leaf entry.
                m_hideCircleList.Remove(m_hideCircleList[0]);
                m_sumList.Remove(m_sumList[0]);
                m_tempLineList.Remove(m_tempLineList[0]);
            }





            yield return new WaitForSeconds(0.3f);
            // The remaining slices hang on their own helper lines so they can swing as one block.
            for (int i = 0; i < m_tempLineList.Count; i++)
            {
                // Index i reads both lists, so m_hideCircleList must hold at least as many entries
                // as m_tempLineList at this point.
                m_hideCircleList[i].transform.SetParent(m_tempLineList[i].transform.Find("Radius2"));
            }
            // Rotates every remaining line by the gap between the first remaining line and line
            // m_umbrellaNum of m_hideLineList. For example, if 2 umbrellas were expected but 1
            // came, the block turns back one slice to close the gap.
            if (m_hideLineList.Count > m_umbrellaNum[m_currentTest])
            {
                // If the first remaining Radius2 reads 337.5 and the target reads 292.5, every
                // line is sent 45 degrees lower, so the spacing between slices is kept.
                for (int i = 0; i < m_tempLineList.Count; i++)
                {
                    iTween.RotateTo(m_tempLineList[i].transform.Find("Radius2").gameObject, iTween.Hash("z", m_tempLineList[i].transform.Find("Radius2").localEulerAngles.z + (-m_tempLineList[0].transform.Find("Radius2").localEulerAngles.z + m_hideLineList[m_umbrellaNum[m_currentTest]].transform.Find("Radius2").localEulerAngles.z), "time", 0.5f, "EaseType", "linear"));
                }
            }
            // This wait runs even when no rotation was started, which keeps the pacing the same.
            yield return new WaitForSeconds(0.5f);




            // The leaf steps repeat the umbrella ones. m_hideCircleList now starts at the first
            // leaf slice because of the removals above.
            if (m_leafList.Count > m_leafNum[m_currentTest])
            {
                for (int i = 0; i < m_leafNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                // The wait here depends on the expected leaf count. With m_leafNum zero, no wedge
                // slides and no merge time is spent.
                if (m_leafNum[m_currentTest] > 0)
                {
                    yield return new WaitForSeconds(0.51f);
                }
                for (int i = 0; i < m_leafNum[m_currentTest]; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_leafNum[m_currentTest] - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        // The leaf group's centre comes from the expected umbrella count, not the
                        // count given. This matches the chart after its rotation.
                        m_leafList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        // With the leaf pictures' last Bg at order 20, the kept leaf picture gets
                        // 21, one layer above it.
                        m_leafList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_leafList[m_leafList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_leafList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_leafList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_leafList[i].SetActive(false);
                    }
                }

                // Extra leaf wedges start at the expected count. Because of the earlier removals,
                // that index counts from the first leaf wedge.
                for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_leafList.Count > m_leafNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
                // The 0.6 s wait matches the fall, and it runs only when there were extra leaf
                // slices to drop.
                if (m_leafList.Count > m_leafNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_leafList.Count == m_leafNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // Unlike the umbrella case, there is no swing before the turn. The realignment
                // above has already turned the leaf wedges with their helper lines.
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_leafList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    // No wait follows this fall. The 0.3 s pause after the removals below overlaps
                    // it.
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
            }
            else
            {
                // The leaf wedges slide straight to the centre. Their angle was already set by the
                // realignment after the umbrellas.
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_leafList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_leafList.Count - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_leafList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_leafList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_leafList[m_leafList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_leafList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_leafList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_leafList[i].SetActive(false);
                    }
                }
            }

            // Trims the leaf entries from the three lists, so index 0 of each now names the first
            // water entry.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
                m_sumList.Remove(m_sumList[0]);
                m_tempLineList.Remove(m_tempLineList[0]);
            }






            // A short pause after the leaf step before the chart turns again.
            yield return new WaitForSeconds(0.3f);
            // Every remaining wedge is parented to the first remaining line's Radius2, unlike the
            // umbrella pass, which used each wedge's own line. The rotation below turns all lines
            // by the same amount.
            for (int i = 0; i < m_tempLineList.Count; i++)
            {
                m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
            }
            // The offset index sums the expected umbrella and leaf counts. It skips the turn when
            // m_hideLineList is too short.
            if (m_hideLineList.Count > m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest])
            {
                for (int i = 0; i < m_tempLineList.Count; i++)
                {
                    // With 2 umbrellas and 1 leaf expected, every line is turned by the gap
                    // between the first remaining line and m_hideLineList[3].
                    iTween.RotateTo(m_tempLineList[i].transform.Find("Radius2").gameObject, iTween.Hash("z", m_tempLineList[i].transform.Find("Radius2").localEulerAngles.z + (-m_tempLineList[0].transform.Find("Radius2").localEulerAngles.z + m_hideLineList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform.Find("Radius2").localEulerAngles.z), "time", 0.5f, "EaseType", "linear"));
                }
            }
            // This wait runs even when the length check skipped the turn, so the pacing does not
            // change.
            yield return new WaitForSeconds(0.5f);




            // The water steps repeat the leaf ones, with m_hideCircleList now starting at the
            // first water wedge.
            if (m_waterList.Count > m_waterNum[m_currentTest])
            {
                for (int i = 0; i < m_waterNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                // As with leaves, the merge wait depends on the expected water count.
                if (m_waterNum[m_currentTest] > 0)
                {
                    yield return new WaitForSeconds(0.51f);
                }
                for (int i = 0; i < m_waterNum[m_currentTest]; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_waterNum[m_currentTest] - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        // The water group's centre comes from the expected umbrella and leaf
                        // counts, matching where the realignment put the water block.
                        m_waterList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_waterList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_waterList[m_waterList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_waterList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_waterList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_waterList[i].SetActive(false);
                    }
                }

                for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
                {
                    // Extra water wedges turn upright by the angle stored in their names, which
                    // stay with the wedges through every removal.
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_waterList.Count > m_waterNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
                if (m_waterList.Count > m_waterNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_waterList.Count == m_waterNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // With the right water count but Sum below m_sum, every water slice is turned
                // upright, marked as an error and dropped, with no merge.
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_waterList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
            }
            else
            {
                // The water wedges slide to the centre, with a 0.51 s wait after the 0.5 s slide.
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_waterList.Count > 0)
                {
                    yield return new WaitForSeconds(0.51f);
                }
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_waterList.Count - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_waterList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_waterList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_waterList[m_waterList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_waterList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_waterList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_waterList[i].SetActive(false);
                    }
                }
            }
            // Trims the water entries so the butterfly entries start at index 0 of all three
            // lists.
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
                m_sumList.Remove(m_sumList[0]);
                m_tempLineList.Remove(m_tempLineList[0]);
            }







            // A short pause before the last realignment of the chart.
            yield return new WaitForSeconds(0.3f);
            // Same realignment before butterflies, offset by the first three expected counts.
            for (int i = 0; i < m_tempLineList.Count; i++)
            {
                m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
            }
            if (m_hideLineList.Count > m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest])
            {
                for (int i = 0; i < m_tempLineList.Count; i++)
                {
                    // With expected counts 2, 1 and 2, the lines are turned by the gap between the
                    // first remaining line and m_hideLineList[5].
                    iTween.RotateTo(m_tempLineList[i].transform.Find("Radius2").gameObject, iTween.Hash("z", m_tempLineList[i].transform.Find("Radius2").localEulerAngles.z + (-m_tempLineList[0].transform.Find("Radius2").localEulerAngles.z + m_hideLineList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]].transform.Find("Radius2").localEulerAngles.z), "time", 0.5f, "EaseType", "linear"));
                }
            }
            // The wait runs whether or not the turn was started.
            yield return new WaitForSeconds(0.5f);




            // The butterfly steps repeat the water ones on the remaining wedges.
            if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
            {
                for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_butterflyNum[m_currentTest] > 0)
                {
                    // As with leaves and waters, the merge wait depends on the expected butterfly
                    // count.
                    yield return new WaitForSeconds(0.51f);
                }
                for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_butterflyNum[m_currentTest] - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        // The butterfly group's centre index is the expected umbrella, leaf and
                        // water counts added together.
                        m_butterflyList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_butterflyList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_butterflyList[m_butterflyList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_butterflyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_butterflyList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_butterflyList[i].SetActive(false);
                    }
                }

                for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
                {
                    // Extra butterfly wedges turn upright by their stored start angle and are
                    // added to m_errorList.
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
                if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_butterflyList.Count == m_butterflyNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // With the right butterfly count but Sum below m_sum, every butterfly slice
                // becomes an error and falls.
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90, "time", 0.5f, "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_butterflyList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    // No wait follows this fall. The 0.3 s pause after the removals overlaps it.
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f, "time", 0.6f, "EaseType", "linear"));
                }
            }
            else
            {
                // The butterfly wedges slide straight to the centre, and every given butterfly
                // slice is merged.
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position, "time", 0.5f, "EaseType", "linear"));
                }
                if (m_butterflyList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_butterflyList.Count - 1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_butterflyList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_butterflyList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_butterflyList[m_butterflyList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 1;
                        m_butterflyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        m_butterflyList[i].transform.Find("Bg").eulerAngles = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        m_butterflyList[i].SetActive(false);
                    }
                }
            }
            // Butterflies are the last kind, so only m_hideCircleList is trimmed here.
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }

            // A short pause after the last kind before the fallen slices are measured.
            yield return new WaitForSeconds(0.3f);

            // Sorts m_errorList by x, smallest first, so index 0 is the leftmost fallen slice.
            GameObject m_maxPos = null;
            // Comparing every pair i, j and swapping when i's x is smaller ends in ascending x.
            // For xs [3, 1, 2], the passes give [1, 3, 2] and then [1, 2, 3]. m_maxPos only holds
            // the value during a swap.
            for (int i = 0; i < m_errorList.Count; i++)
            {
                for (int j = 0; j < m_errorList.Count; j++)
                {
                    if (m_errorList[i].transform.position.x < m_errorList[j].transform.position.x)
                    {
                        m_maxPos = m_errorList[i];
                        m_errorList[i] = m_errorList[j];
                        m_errorList[j] = m_maxPos;
                    }
                }
            }
            // The flag is set before the markers move and before Finish.
            m_currentTestIsCorrect = false;
            // The middle marker stands 1.3 units left of the leftmost error. With no fallen slice
            // the marker stays where it is.
            if (m_errorList.Count > 0)
            {
                // If the leftmost fallen slice has x = 2.0, the middle marker goes to (0.7, 0, 0).
                p_beaconMiddle.transform.position = new Vector3(m_errorList[0].transform.position.x - 1.3f, 0, 0);
            }
            // The left marker and the player move from their parked spots to new ones for the
            // wrong-answer ending.
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0);
            p_player.transform.position = new Vector3(-4.5f, -3.68f, 0);

            // Finish runs after every marker has been placed.
            Finish();
        }
    }
}
