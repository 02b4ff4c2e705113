/*
 * Draws one blue line between each start and end object at the same index, removing previously
 * drawn lines first, then sets the vector canvas to world space with sorting order 15 if it sits
 * lower.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public partial class PieChartFillDataManager : SectionManager
{
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Old lines are destroyed before the list is cleared, so they stop drawing.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        float xValue = 0;
        float yValue = 0;

        // tempEnd needs at least as many entries as tempStart.
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + xValue, tempStart[i].transform.position.y + yValue);
            // The end point sits 0.25 units below its object.
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + xValue, tempEnd[i].transform.position.y - 0.25f);

            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // A canvas already at order 15 or above is left untouched, render mode included.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
        {
            GameObject vectorCanvas;
            vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
        }
    }
}
