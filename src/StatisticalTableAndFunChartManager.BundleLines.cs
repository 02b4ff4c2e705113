/*
 * Draws a blue Vectrosity line for each start/end object pair, replacing the previous set, then
 * puts the vector canvas in world space at sorting order 15.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public partial class StatisticalTableAndFunChartManager : SectionManager
{
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Old lines are destroyed before the list is cleared, so only the new set remains.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        float fixX = 0;
        float fixY = 0;

        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + fixX, tempStart[i].transform.position.y + fixY);
            // tempEnd must have at least as many items as tempStart; each end point sits 0.25
            // units below its object.
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + fixX, tempEnd[i].transform.position.y - 0.25f);
            line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            // A sorting order already at 15 or above is left unchanged.
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                GameObject vectorCanvas = GameObject.Find("VectorCanvas");
                vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }

}
