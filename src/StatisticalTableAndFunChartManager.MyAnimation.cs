/*
 * Plays a coroutine that lays the counted items out as a pie chart and then checks the chart
 * against the current test. On level 0 it first regroups m_sumList by category. It then cuts the
 * circle into Sum equal slices. Each item gets one hidden line prefab in m_tempLineList that marks
 * slice edges and middles, and each index gets one mesh slice in m_hideCircleList, placed at that
 * line's middle point. Items fly to their slices, become children of them and are tinted by
 * category. If all four category counts match the test's targets, each category's slices merge at
 * m_circle's Point and the chart rises before Finish. Otherwise each category is handled in turn:
 * surplus or misfitting slices are spun, dropped and collected in m_errorList, then the beacons
 * are placed and Finish runs. After each category, its entries are removed from the front of
 * m_hideCircleList (and, on the wrong path, mostly also from m_sumList and m_tempLineList), so the
 * next category starts at index 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public partial class StatisticalTableAndFunChartManager : SectionManager {

    /// <summary>
    /// Sum is the number of slices, each 360/Sum degrees wide, and it is a divisor in every angle
    /// below. The mesh loop reads m_tempLineList[0] to m_tempLineList[Sum-1], so that list needs at
    /// least Sum entries by then. The fly-in loop needs one m_hideCircleList entry for each
    /// m_sumList item. Both result paths set m_currentTestIsCorrect and then call Finish.
    /// </summary>
    IEnumerator MyAnimation(int Sum)
    {
        // Player and left beacon are reset to their start spots before anything animates; the
        // wrong-answer path moves both again at the very end.
        p_player.transform.position = new Vector3(-4.7f, -3.68f, 0f);
        p_beaconLeft.transform.position = new Vector3(-10f, 0f, 0f);

        // Only level 0 regroups m_sumList into umbrella, leaf, water, butterfly order. On other
        // levels the existing order of m_sumList decides which item flies to which slice.
        if (m_currentLevel == 0)
        {
            // One bucket per category, filled in the order the items appear in m_sumList, so the
            // relative order inside each category is kept.
            List<GameObject> m_tempList0 = new List<GameObject>();
            List<GameObject> m_tempList1 = new List<GameObject>();
            List<GameObject> m_tempList2 = new List<GameObject>();
            List<GameObject> m_tempList3 = new List<GameObject>();
            // Each item is compared with every entry of the four lists. An item found in none of
            // them is lost when m_sumList is rebuilt, and an item matched N times is copied N
            // times. The cost is m_sumList.Count times the combined size of the four lists.
            for (int i =0;i<m_sumList.Count;i++)
            {
                for (int j=0; j<m_umbrellaList.Count; j++)
                {
                    // Equality here is on the GameObject instances themselves, not on their names
                    // or positions.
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
            // Refill m_sumList bucket by bucket: items [leaf A, umbrella B, leaf C] become
            // [umbrella B, leaf A, leaf C].
            m_sumList.Clear();
            for (int i = 0; i < m_tempList0.Count;i++ )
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
            m_tempList0.Clear();
            m_tempList1.Clear();
            m_tempList2.Clear();
            m_tempList3.Clear();
        }

        // A fresh root object collects every hidden line prefab made below under one parent.
        m_parent0 = new GameObject("m_parent0");
        // Umbrella lines take slice indexes 0 to umbrella count minus one. Angles are offset by
        // +90 and fall by one slice per index. With Sum = 8 and i = 0, Radius0 = 90 and Radius1 =
        // 45 are the slice's edges, and Radius2 = -1 * 22.5 + 90 = 67.5 is its middle.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            // Only the prefab's child transforms are used, as angle anchors whose Point children
            // supply positions. The prefab's own sprite and its two edge radii are switched off.
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            // Radius2 is measured in half-slice steps, so (2i+1) half steps land on the middle of
            // slice i. With Sum = 8 and i = 1, that is -3 * 22.5 + 90 = 22.5.
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2*i+1) * (360f/(Sum*2))+90f);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -i * (360f/Sum)+90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i+1) * (360f/Sum)+90f);
            // Radius3 points at the middle of the whole umbrella group, and every line in the
            // group gets the same value. With 2 umbrellas and Sum = 8 it is -2 * 22.5 + 90 = 45,
            // halfway between the group's outer edges at 90 and 0.
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0f, 0f, -m_umbrellaList.Count * (360f/(Sum*2))+90f);
            // Lines are appended, not stored by index, so m_tempLineList[i] is the i-th line made
            // here only if the list was empty when the coroutine started.
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);

            // Items are squashed to 0.3 by 0.08 before they fly; the fly-in tween grows them to
            // 0.5.
            m_umbrellaList[i].transform.localScale=new Vector3(0.3f, 0.08f, 1f);
        }
        // Water lines come right after the umbrellas, so every angle is shifted by the umbrella
        // count. With 2 umbrellas, 1 water and Sum = 8, i = 0 gives Radius0 = -2 * 45 + 90 = 0,
        // Radius2 = -5 * 22.5 + 90 = -22.5 and Radius3 = -(1 + 4) * 22.5 + 90 = -22.5.
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;
            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i+1 +m_umbrellaList.Count*2) * (360f/(Sum*2))+90f);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -(i+m_umbrellaList.Count) * (360f/Sum)+90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1 + m_umbrellaList.Count) * (360f/Sum)+90f);
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0f, 0f, -(m_waterList.Count+m_umbrellaList.Count*2) * (360f/(Sum*2))+90f);
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);

            m_waterList[i].transform.localScale = new Vector3(0.3f, 0.08f, 1f);
        }
        // Leaf lines follow umbrellas and water, so their offsets use the sum of those two counts,
        // and the lines run umbrella, water, leaf, butterfly around the circle.
        for (int i = 0; i < m_leafList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;

            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i + 1 + (m_umbrellaList.Count + m_waterList.Count) * 2) * (360f / (Sum * 2)) + 90f);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -(i + m_umbrellaList.Count+m_waterList.Count) * (360f / Sum) + 90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1 + m_umbrellaList.Count + m_waterList.Count) * (360f / Sum) + 90f);
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0f, 0f, -(m_leafList.Count + (m_umbrellaList.Count + m_waterList.Count) * 2) * (360f / (Sum * 2)) + 90f);
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);

            m_leafList[i].transform.localScale=new Vector3(0.3f, 0.08f, 1f);
        }
        // Butterfly lines take the last indexes, offset by all three other counts. When the four
        // counts add up to Sum, the last line's Radius1 is -Sum * (360/Sum) + 90 = -270, which is
        // 90 again, so the slices close the circle.
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_hideLine = Instantiate(m_circlePrefab);
            m_hideLine.name = "HideLine";
            m_hideLine.GetComponent<SpriteRenderer>().enabled = false;

            m_hideLine.transform.Find("Radius0").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius1").gameObject.SetActive(false);
            m_hideLine.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i + 1 + (m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * 2) * (360f / (Sum * 2)) + 90f);
            m_hideLine.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -(i + m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * (360f / Sum) + 90f);
            m_hideLine.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1 + m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * (360f / Sum) + 90f);
            m_hideLine.transform.Find("Radius3").localEulerAngles = new Vector3(0f, 0f, -(m_butterflyList.Count + (m_umbrellaList.Count + m_waterList.Count + m_leafList.Count) * 2) * (360f / (Sum * 2)) + 90f);
            m_tempLineList.Add(m_hideLine);
            m_hideLine.transform.SetParent(m_parent0.transform);

            m_butterflyList[i].transform.localScale=new Vector3(0.3f, 0.08f, 1f);
        }

        // Builds one mesh slice for each index from 0 to Sum-1 into m_hideCircleList. These slice
        // objects, not the line prefabs, are the ones later tinted, moved, spun and dropped.
        for (int i = 0; i < Sum; i++)
        {
            // m_circleMesh, m_drawCircle and m_hideCircle are overwritten on each pass; the
            // objects they made stay reachable through m_hideCircleList and their parents.
            m_circleMesh=new CircleMesh();
            m_drawCircle=Instantiate(m_drawCirclePrefab);
            // The name stores the slice's start angle as text, -(360/Sum) * i; with Sum = 8 and i
            // = 3 it is -135. The wrong-answer path reads it back with float.Parse to spin the
            // slice, so renaming these objects breaks that.
            m_drawCircle.name = (-(360f/Sum)*i).ToString();
            // The slice mesh reuses the circle sprite's texture and draws it with an unlit
            // transparent shader.
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circlePrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            // Every slice starts on the same render queue and sorting order 8; the sorting pass
            // after the fly-in spreads the slices apart.
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 8;

            // CreateMesh receives 2.048, 50, 0, the slice width 360/Sum and a last angle of 90 -
            // (i - Sum + 1) * (360/Sum). With Sum = 4, that last angle is 360 for i = 0 and 90 for
            // i = 3.
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(2.048f, 50, 0f, 360f / Sum, 90f - (i-Sum+1) * (360f / Sum));
            // This position is replaced at the end of the pass once the line anchor is known; only
            // the 0.03 x offset carries over.
            m_drawCircle.transform.position = new Vector3(0.03f, 0f, 0f);
            m_drawCircle.transform.SetParent(m_circle.transform);
            m_hideCircleList.Add(m_drawCircle);

            // Each slice gets a child made from m_hideCirclePrefab whose three radii mark its
            // start edge, end edge and middle with the same formulas the hidden lines use.
            m_hideCircle = Instantiate(m_hideCirclePrefab);
            // The name Line matters because later steps reach this child with Find("Line").
            m_hideCircle.name = "Line";
            m_hideCircle.GetComponent<SpriteRenderer>().enabled = false;
            m_hideCircle.transform.Find("Radius0").localEulerAngles = new Vector3(0f, 0f, -i * (360f / Sum) + 90f);
            m_hideCircle.transform.Find("Radius1").localEulerAngles = new Vector3(0f, 0f, -(i + 1) * (360f / Sum) + 90f);
            m_hideCircle.transform.Find("Radius2").localEulerAngles = new Vector3(0f, 0f, -(2 * i + 1) * (360f / (Sum*2)) + 90f);
            // As a child of the slice, the radii follow it when it moves or spins, and its two
            // edge radii are the ones hidden when slices merge.
            m_hideCircle.transform.SetParent(m_drawCircle.transform);
            // The slice is placed on the Point under Radius2 of line i, shifted 0.03 in x. Because
            // this reads m_tempLineList[i], there must be at least Sum lines in that list.
            m_drawCircle.transform.position = new Vector3(0.03f+m_tempLineList[i].transform.Find("Radius2").Find("Point").position.x, m_tempLineList[i].transform.Find("Radius2").Find("Point").position.y, 0f);
            // After the slice moves, its Line child is put back at the slice's own origin.
            m_drawCircle.transform.Find("Line").localPosition = Vector3.zero;
            // Slices stay hidden until their items have arrived.
            m_drawCircle.SetActive(false);
        }

        // Item i of m_sumList flies to the Point of slice i's middle radius, so the list order
        // decides the slot. Move and scale both take 0.8 seconds, which the wait below matches.
        for (int i = 0; i < m_sumList.Count; i++)
        {
            iTween.MoveTo(m_sumList[i],
               iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position,
                           "time", 0.8f,
                           "EaseType", "linear"));

          
            iTween.ScaleTo(m_sumList[i],
               iTween.Hash("x", 0.5f,
                           "y", 0.5f,
                           "time", 0.8f,
                           "EaseType", "linear"));

        }

        // Wait out the 0.8 second tweens before the items are reparented and rescaled.
        yield return new WaitForSeconds(0.8f);

        // Slices 0 to umbrella count minus one become umbrella slices. Each is shown, tinted
        // through the material's _MainColor, and given its item as a child. The item's own sprite
        // is hidden and its Bg child shown instead, and the 0.5 scale is now local to the slice.
        for (int i = 0; i < m_umbrellaList.Count; i++)
        {
            m_hideCircleList[i].SetActive(true);
            m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255,204,165,255));
            m_umbrellaList[i].transform.SetParent(m_hideCircleList[i].transform);
            m_umbrellaList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_umbrellaList[i].transform.Find("Bg").gameObject.SetActive(true);
            m_umbrellaList[i].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }
        // Leaf slices take the indexes right after the umbrellas.
        for (int i = 0; i < m_leafList.Count; i++)
        {
            m_hideCircleList[i + m_umbrellaList.Count].SetActive(true);
            m_hideCircleList[i + m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(96, 146, 192,255));
            m_leafList[i].transform.SetParent(m_hideCircleList[i + m_umbrellaList.Count].transform);
            m_leafList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_leafList[i].transform.Find("Bg").gameObject.SetActive(true);
            m_leafList[i].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }
        // Water slices start after umbrellas and leaves.
        for (int i = 0; i < m_waterList.Count; i++)
        {
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count].SetActive(true);
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(55,190,195, 255));
            m_waterList[i].transform.SetParent(m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count].transform);
            m_waterList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_waterList[i].transform.Find("Bg").gameObject.SetActive(true);
            m_waterList[i].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }
        // Butterfly slices take the indexes after the other three; all four ranges together must
        // fit inside m_hideCircleList.
        for (int i = 0; i < m_butterflyList.Count; i++)
        {
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].SetActive(true);
            m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(250, 173, 189, 255));
            m_butterflyList[i].transform.SetParent(m_hideCircleList[i + m_umbrellaList.Count + m_leafList.Count + m_waterList.Count].transform);
            m_butterflyList[i].GetComponent<SpriteRenderer>().enabled = false;
            m_butterflyList[i].transform.Find("Bg").gameObject.SetActive(true);
            m_butterflyList[i].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }

        // Each slice gets its own band of three sorting orders. Slice 2 uses 18 for the mesh, 19
        // for every sprite under child 0 and 20 for the Bg of child 1, so later slices draw on
        // top. Child 0 is expected to be the Line and child 1 the item parented just above.
        for (int i = 0; i < m_hideCircleList.Count; i++)
        {
            m_hideCircleList[i].GetComponent<Renderer>().sortingOrder = 12 + i * 3;
            for (int j = 0; j < m_hideCircleList[i].transform.GetChild(0).childCount; j++)
            {
                m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = 13 + i * 3;
            }
            m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 14 + i * 3;
        }

        // A short pause lets the tinted chart show before the result animation starts.
        yield return new WaitForSeconds(0.3f);

        // The merge path needs all four counts equal to the current test's targets; a single
        // mismatch sends everything to the wrong-answer branch.
        if (m_umbrellaList.Count == m_umbrellaNum[m_currentTest] && m_leafList.Count == m_leafNum[m_currentTest] && m_waterList.Count == m_waterNum[m_currentTest]&&m_butterflyList.Count == m_butterflyNum[m_currentTest])
        {

            // All umbrella slices move to m_circle's Point together over 0.5 seconds.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i],
                iTween.Hash("position", m_circle.transform.Find("Point").position,
                            "time", 0.5f,
                            "EaseType", "linear"));
            }
            // The 0.55 wait runs only if something moved, and it leaves a small margin after the
            // 0.5 second tween before the edges change.
            if (m_umbrellaList.Count > 0)
            {
                yield return new WaitForSeconds(0.55f);
            }
            // A single slice has nothing to join, so its edges and its item stay as they are.
            if (m_umbrellaList.Count > 1)
            {
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // Inside a merged group only the outer edges remain: the first slice loses its
                    // end edge, the last loses its start edge and every middle slice loses both.
                    // With 3 slices, Radius0 of the first and Radius1 of the last are left.
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_umbrellaList.Count-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    // The group's first item becomes its only label, placed at Point0 under
                    // Radius3 of the m_circleList entry at the group's first index; the other
                    // items are hidden.
                    if (i == 0)
                    {
                        m_umbrellaList[i].transform.position = m_circleList[0].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        // The label's Bg is put 3 orders above the Bg of the group's last item,
                        // which is the highest Bg in the group.
                        m_umbrellaList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_umbrellaList[m_umbrellaList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+3;
                    }
                    else
                    {
                        m_umbrellaList[i].SetActive(false);
                    }
                }
            }
            // Taking this group's slices off the front moves the next group's first slice to index
            // 0; removing element 0 by value removes that same entry.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }

            // Leaves now start at index 0 because of the trimming above; the steps repeat the
            // umbrella ones.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i],
               iTween.Hash("position", m_circle.transform.Find("Point").position,
                           "time", 0.5f,
                           "EaseType", "linear"));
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
                        // The anchor index is the umbrella target, which equals the umbrella count
                        // on this path.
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

            // Water merges the same way, after the leaf slices have been trimmed.
            for (int i = 0; i < m_waterList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i],
              iTween.Hash("position", m_circle.transform.Find("Point").position,
                          "time", 0.5f,
                          "EaseType", "linear"));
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
                        // The anchor index skips the umbrella and leaf groups.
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

            // Butterflies merge last, using the slices left at the front of the list.
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                iTween.MoveTo(m_hideCircleList[i],
              iTween.Hash("position", m_circle.transform.Find("Point").position,
                          "time", 0.5f,
                          "EaseType", "linear"));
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
                        // The anchor index skips the three earlier groups.
                        m_butterflyList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_butterflyList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_butterflyList[m_butterflyList.Count - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder + 3;
                    }
                    else
                    {
                        m_butterflyList[i].SetActive(false);
                    }

                }
            }
            // After this trim, m_hideCircleList holds only slices beyond the four groups, if there
            // are any.
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }

            // A pause lets the last merge show before the chart moves.
            yield return new WaitForSeconds(0.3f);

            // The number objects become children of m_circle so they rise with it.
            for (int i = 0; i < m_numList.Count; i++)
            {
                m_numList[i].transform.SetParent(m_circle.transform);
            }

            // The whole chart moves one unit up over 0.5 seconds, and the wait below matches that
            // time.
            iTween.MoveTo(m_circle,
              iTween.Hash("y", m_circle.transform.position.y + 1f,
                          "time", 0.5f,
                          "EaseType", "linear"));
            yield return new WaitForSeconds(0.5f);

            // The result flag is set before Finish runs.
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // Wrong answer: categories are handled one after another, each in one of three cases.
            // In this first case there are more umbrellas than the target, so the first
            // target-count slices merge and the surplus is rejected.
            if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
            {
                for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                    iTween.Hash("position", m_circle.transform.Find("Point").position,
                                "time", 0.5f,
                                "EaseType", "linear"));
                }
                // The umbrella count is above the target here, so this wait also runs when the
                // target is 0 and nothing moved.
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.51f);
                }
                // On the wrong-answer path every merged slice loses both edges, whatever its
                // position.
                for (int i = 0; i < m_umbrellaNum[m_currentTest]; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_umbrellaNum[m_currentTest]-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    // The kept label also gets scale 0.8, and its Bg's world rotation is set to
                    // zero so it sits level after riding on a turned slice. Its Bg goes 1 order
                    // above the last item's Bg.
                    if (i == 0)
                    {
                        m_umbrellaList[i].transform.position = m_circleList[0].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_umbrellaList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_umbrellaList[m_umbrellaList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_umbrellaList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_umbrellaList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_umbrellaList[i].SetActive(false);
                    }
                }

                // Each surplus slice spins to the negated angle stored in its name plus 90, so the
                // slice named -135 turns to z = 225. It is then added to m_errorList.
                for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // Surplus slices drop to y = -5.1 over 0.6 seconds, and the wait after this loop
                // lets them finish falling.
                for (int i = m_umbrellaNum[m_currentTest]; i < m_umbrellaList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > m_umbrellaNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_umbrellaList.Count == m_umbrellaNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
                }
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    // The same tween is started once per umbrella on one object, each time with
                    // the same target angle.
                    iTween.RotateTo(m_tempLineList[0].transform.Find("Radius2").gameObject,
                       iTween.Hash("z", m_hideLineList[0].transform.Find("Radius2").localEulerAngles.z,
                                   "time", 0.5f,
                                   "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // The slices are then spun by their stored angle and added to m_errorList, as in
                // the surplus case.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // No wait follows this drop; the 0.3 second pause after the shared trimming covers
                // part of the 0.6 second fall.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
            }
            else
            {
                // The remaining case covers fewer umbrellas than the target, or the exact count
                // with a total not below the test's. The slices are aligned as in the case above
                // and then merged as in the first case.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
                }
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    iTween.RotateTo(m_tempLineList[0].transform.Find("Radius2").gameObject,
                       iTween.Hash("z", m_hideLineList[0].transform.Find("Radius2").localEulerAngles.z,
                                   "time", 0.5f,
                                   "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // The aligned slices then move to m_circle's Point.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("position", m_circle.transform.Find("Point").position,
                               "time", 0.5f,
                               "EaseType", "linear"));
                }
                if (m_umbrellaList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }

                // Both edges of every merged slice are hidden, and the first item becomes the
                // label.
                for (int i = 0; i < m_umbrellaList.Count; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_umbrellaList.Count-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_umbrellaList[i].transform.position = m_circleList[0].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_umbrellaList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_umbrellaList[m_umbrellaList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_umbrellaList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_umbrellaList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_umbrellaList[i].SetActive(false);
                    }
                }
            }

            // Removing the umbrella entries from the front of all three lists keeps slice i, item
            // i and line i at the same index for the next category. The number removed is the
            // actual umbrella count, not the target.
            for (int i = 0; i < m_umbrellaList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
                m_sumList.Remove(m_sumList[0]);
                m_tempLineList.Remove(m_tempLineList[0]);
            }
            // A pause lets the umbrella result settle before the remaining slices are realigned.
            yield return new WaitForSeconds(0.3f);

            // Each remaining slice hangs from its own line's Radius2, so turning that Radius2
            // carries the slice with it.
            for (int i = 0; i < m_tempLineList.Count; i++)
            {
                m_hideCircleList[i].transform.SetParent(m_tempLineList[i].transform.Find("Radius2"));
            }
            // The guard keeps the index into m_hideLineList in range; without enough entries the
            // remaining slices are not turned.
            if (m_hideLineList.Count > m_umbrellaNum[m_currentTest])
            {
                for (int i = 0; i < m_tempLineList.Count; i++)
                {
                    iTween.RotateTo(m_tempLineList[i].transform.Find("Radius2").gameObject,
                       iTween.Hash("z",  m_tempLineList[i].transform.Find("Radius2").localEulerAngles.z+(-m_tempLineList[0].transform.Find("Radius2").localEulerAngles.z + m_hideLineList[m_umbrellaNum[m_currentTest]].transform.Find("Radius2").localEulerAngles.z),
                                   "time", 0.5f,
                                   "EaseType", "linear"));
                }
            }
            // The wait covers the 0.5 second alignment before the leaves are handled.
            yield return new WaitForSeconds(0.5f);

            // More leaves than the target: the first target-count slices merge and the rest are
            // rejected.
            if (m_leafList.Count > m_leafNum[m_currentTest])
            {
                for (int i = 0; i < m_leafNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                    iTween.Hash("position", m_circle.transform.Find("Point").position,
                                "time", 0.5f,
                                "EaseType", "linear"));
                }
                // This wait checks the leaf target rather than the leaf count.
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
                    else if (i == m_leafNum[m_currentTest]-1)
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
                        // The anchor index skips the umbrella group.
                        m_leafList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_leafList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_leafList[m_leafList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_leafList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_leafList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_leafList[i].SetActive(false);
                    }
                }

                // Surplus leaf slices are spun by their stored angle and collected as errors
                // before they drop.
                for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_leafList.Count > m_leafNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_leafNum[m_currentTest]; i < m_leafList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
                if (m_leafList.Count > m_leafNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_leafList.Count == m_leafNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // The leaf count matches but the total falls short: every leaf slice is spun and
                // dropped, without the line-0 alignment the umbrella case uses.
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_leafList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
            }
            else
            {
                // Otherwise the leaf slices merge at m_circle's Point and the first leaf becomes
                // the label.
                for (int i = 0; i < m_leafList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("position", m_circle.transform.Find("Point").position,
                               "time", 0.5f,
                               "EaseType", "linear"));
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
                    else if (i == m_leafList.Count-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_leafList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_leafList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_leafList[m_leafList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_leafList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_leafList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_leafList[i].SetActive(false);
                    }
                }
            }

            // The leaf entries leave the front of all three lists, so water now starts at index 0
            // everywhere.
            for (int i = 0; i < m_leafList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
                m_sumList.Remove(m_sumList[0]);
                m_tempLineList.Remove(m_tempLineList[0]);
            }
            yield return new WaitForSeconds(0.3f);

            for (int i = 0; i < m_tempLineList.Count; i++)
            {
                m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
            }
            // The target index is the sum of the umbrella and leaf targets, and the guard keeps it
            // inside m_hideLineList.
            if (m_hideLineList.Count > m_umbrellaNum[m_currentTest]+m_leafNum[m_currentTest])
            {
                for (int i = 0; i < m_tempLineList.Count; i++)
                {
                    iTween.RotateTo(m_tempLineList[i].transform.Find("Radius2").gameObject,
                       iTween.Hash("z",  m_tempLineList[i].transform.Find("Radius2").localEulerAngles.z+(-m_tempLineList[0].transform.Find("Radius2").localEulerAngles.z + m_hideLineList[m_umbrellaNum[m_currentTest]+m_leafNum[m_currentTest]].transform.Find("Radius2").localEulerAngles.z),
                                   "time", 0.5f,
                                   "EaseType", "linear"));
                }
            }
            yield return new WaitForSeconds(0.5f);

            // More water items than the target: the first target-count slices merge and the
            // surplus is spun and dropped.
            if (m_waterList.Count > m_waterNum[m_currentTest])
            {
                for (int i = 0; i < m_waterNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                    iTween.Hash("position", m_circle.transform.Find("Point").position,
                                "time", 0.5f,
                                "EaseType", "linear"));
                }
                // As with leaves, this wait depends on the water target, not the count.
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
                    else if (i == m_waterNum[m_currentTest]-1)
                    {
						m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_waterList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]+m_leafNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_waterList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_waterList[m_waterList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_waterList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_waterList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_waterList[i].SetActive(false);
                    }

                }

                // Surplus water slices are spun by the angle stored in their names and recorded in
                // m_errorList.
                for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_waterList.Count > m_waterNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_waterNum[m_currentTest]; i < m_waterList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
                if (m_waterList.Count > m_waterNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_waterList.Count == m_waterNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // The water count matches but the total falls short: every water slice is
                // rejected.
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_waterList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
            }
            else
            {
                // Otherwise the water slices merge and the first water item becomes the label.
                for (int i = 0; i < m_waterList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("position", m_circle.transform.Find("Point").position,
                               "time", 0.5f,
                               "EaseType", "linear"));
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
                    else if (i == m_waterList.Count-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_waterList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]+m_leafNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_waterList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_waterList[m_waterList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_waterList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_waterList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_waterList[i].SetActive(false);
                    }
                }
            }

            // The water entries leave the front of all three lists, so butterflies start at index
            // 0.
            for (int i = 0; i < m_waterList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
                m_sumList.Remove(m_sumList[0]);
                m_tempLineList.Remove(m_tempLineList[0]);
            }
            yield return new WaitForSeconds(0.3f);

            for (int i = 0; i < m_tempLineList.Count; i++)
            {
                m_hideCircleList[i].transform.SetParent(m_tempLineList[0].transform.Find("Radius2"));
            }
            // The target index adds the umbrella, leaf and water targets, and the guard keeps it
            // inside m_hideLineList.
            if (m_hideLineList.Count > m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest])
            {
                for (int i = 0; i < m_tempLineList.Count; i++)
                {
                    iTween.RotateTo(m_tempLineList[i].transform.Find("Radius2").gameObject,
                       iTween.Hash("z", m_tempLineList[i].transform.Find("Radius2").localEulerAngles.z + (-m_tempLineList[0].transform.Find("Radius2").localEulerAngles.z + m_hideLineList[m_umbrellaNum[m_currentTest] + m_leafNum[m_currentTest] + m_waterNum[m_currentTest]].transform.Find("Radius2").localEulerAngles.z),
                                   "time", 0.5f,
                                   "EaseType", "linear"));
                }
            }
            yield return new WaitForSeconds(0.5f);

            // More butterflies than the target: merge the first target-count slices and reject the
            // rest.
            if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
            {
                for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                    iTween.Hash("position", m_circle.transform.Find("Point").position,
                                "time", 0.5f,
                                "EaseType", "linear"));
                }
                if (m_butterflyNum[m_currentTest] > 0)
                {
                    yield return new WaitForSeconds(0.51f);
                }
                for (int i = 0; i < m_butterflyNum[m_currentTest]; i++)
                {
                    if (i == 0)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }
                    else if (i == m_butterflyNum[m_currentTest]-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_butterflyList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]+m_leafNum[m_currentTest]+m_waterNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_butterflyList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_butterflyList[m_butterflyList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_butterflyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_butterflyList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_butterflyList[i].SetActive(false);
                    }

                }

                // Surplus butterfly slices spin to their stored angle and join m_errorList.
                for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = m_butterflyNum[m_currentTest]; i < m_butterflyList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
                if (m_butterflyList.Count > m_butterflyNum[m_currentTest])
                {
                    yield return new WaitForSeconds(0.6f);
                }
            }
            else if (m_butterflyList.Count == m_butterflyNum[m_currentTest] && Sum < m_sum[m_currentTest])
            {
                // The butterfly count matches but the total falls short: every butterfly slice is
                // spun and dropped.
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    iTween.RotateTo(m_hideCircleList[i],
                 iTween.Hash("z", -float.Parse(m_hideCircleList[i].name) + 90f,
                             "time", 0.5f,
                             "EaseType", "linear"));
                    m_errorList.Add(m_hideCircleList[i]);
                }
                if (m_butterflyList.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("y", -5.1f,
                               "time", 0.6f,
                               "EaseType", "linear"));
                }
            }
            else
            {
                // Otherwise the butterfly slices merge and the first butterfly becomes the label.
                for (int i = 0; i < m_butterflyList.Count; i++)
                {
                    iTween.MoveTo(m_hideCircleList[i],
                   iTween.Hash("position", m_circle.transform.Find("Point").position,
                               "time", 0.5f,
                               "EaseType", "linear"));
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
                    else if (i == m_butterflyList.Count-1)
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                    }else
                    {
                        m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
                        m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
                    }

                    if (i == 0)
                    {
                        m_butterflyList[i].transform.position = m_circleList[m_umbrellaNum[m_currentTest]+m_leafNum[m_currentTest]+m_waterNum[m_currentTest]].transform.Find("HideLine").Find("Radius3").Find("Point0").position;
                        m_butterflyList[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = m_butterflyList[m_butterflyList.Count-1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder+1;
                        m_butterflyList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                        m_butterflyList[i].transform.Find("Bg").eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        m_butterflyList[i].SetActive(false);
                    }
                }
            }

            // After the butterflies only m_hideCircleList is trimmed; m_sumList and m_tempLineList
            // keep their remaining entries.
            for (int i = 0; i < m_butterflyList.Count; i++)
            {
                m_hideCircleList.Remove(m_hideCircleList[0]);
            }
            // A pause lets the last drop play before the errors are sorted.
            yield return new WaitForSeconds(0.3f);

            // m_maxPos is only the temporary used for swapping.
            GameObject m_maxPos = null;
            // The double loop swaps whenever entry i lies left of entry j, which leaves the list
            // in rising x order. For x values [3, 1], the pass with i = 0 changes nothing, and at
            // i = 1 the 1 is compared with the 3 and swapped, giving [1, 3].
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
            // The result flag is set before the beacons move and Finish runs.
            m_currentTestIsCorrect = false;
            // The middle beacon is placed 1.3 units left of the leftmost wrong slice, when
            // m_errorList holds at least one entry.
            if (m_errorList.Count > 0)
            {
                p_beaconMiddle.transform.position = new Vector3(m_errorList[0].transform.position.x-1.3f, 0f,0f);
            }
            // The left beacon and the player move to result spots that differ slightly from the
            // start positions set at the top.
            p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0f);
            p_player.transform.position = new Vector3(-4.5f, -3.68f, 0f);
            Finish();
        }

    }
}
