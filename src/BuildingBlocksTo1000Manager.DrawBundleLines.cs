/*
 * Draws blue lines from the first start object to each end object, replacing the previous call's
 * lines, then moves the vector canvas into world space above other content. The first end object's
 * name picks one anchoring rule for every end.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;


public partial class BuildingBlocksTo1000Manager : SectionManager
{
	private void drawBundleLines (List <GameObject> tempStart, List <GameObject> tempEnd)
	{
		// Destroy removes the old lines from the screen; Clear alone would only drop the
		// references.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < tempEnd.Count; i++) {
			linePoints [0] = new Vector2 (tempStart[0].transform.position.x, tempStart[0].transform.position.y);

			if ((tempEnd [0]).name == "YellowBar0") {
				// Left edge of the bar: centre x minus half the prefab's rendered width.
				linePoints[1] = new Vector2 (tempEnd[i].transform.position.x - 0.5f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.x, tempEnd[i].transform.position.y);
			} 
			else if ((tempEnd [0]).name == "YellowSquare0") {
				// Half a bar height above the square's centre.
				linePoints[1] = new Vector2 (tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + 0.5f * m_barHeight);
			} 
			else if ((tempEnd [0]).name == "ThousandYellowSquare0") {
				linePoints[1] = new Vector2 (tempEnd[i].transform.position.x - 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.x + 0.5f * m_squareWidth, tempEnd[i].transform.position.y - 0.5f * m_thousandYellowSquarePrefab.GetComponent<Renderer>().bounds.size.y);
			}
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (Color.blue);
			line.Draw ();
			ListLines.Add(line);
		}
		// Once sortingOrder is 20 this check fails, so the canvas is changed only once.
		if (GameObject.Find ("VectorCanvas") != null)
			if (GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15)
			{
				GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
				VectorCanvas.GetComponent <Canvas> ().renderMode = RenderMode.WorldSpace;
				VectorCanvas.GetComponent <Canvas> ().sortingOrder = 20;
			}
	}
}
