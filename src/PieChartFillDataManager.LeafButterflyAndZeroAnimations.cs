/*
 * Coroutines that play the result animation once leaves or butterflies have been gathered onto a
 * pie chart, then report the outcome through m_currentTestIsCorrect and Finish. LeafAnimation and
 * ButterAnimation follow the same sequence. The pieces fly onto their hidden slices, the slices
 * are revealed and tinted, and the piece count is compared with m_leafNum or m_butterflyNum for
 * m_currentTest to choose a correct, too-many or too-few ending. Both consume shared lists from
 * the front, so m_hideCircleList[i] must line up with piece i. A correct answer either completes
 * the chart or hands off to MoveNum, while wrong answers drop slices and place the beacons.
 * ZeroAnimation lowers the chart and marks the test wrong without animating any slice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class PieChartFillDataManager : SectionManager
{
	/// <summary>
	/// Leaf i is paired with m_hideCircleList[i], so the hidden list needs at least
	/// m_leafList.Count slices. The 0.85 s wait outlasts the 0.8 s tweens, so the later steps see
	/// the leaves at rest.
	/// </summary>
	IEnumerator LeafAnimation()
	{
		for(int i=0;i<m_leafList.Count;i++)
		{
			// Each leaf flies to the Point on its slice's Radius2 line and ends at 60% scale.
			iTween.MoveTo(m_leafList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position,"time", 0.8f,"EaseType","linear"));
			iTween.ScaleTo(m_leafList[i], iTween.Hash("x", 0.6f,"y", 0.6f,"time", 0.8f,"EaseType","linear"));
		}
		yield return new WaitForSeconds(0.85f);
		
		for(int i=0;i<m_leafList.Count;i++)
		{
			m_hideCircleList[i].SetActive(true);
			// Writing through .material gives each renderer its own material instance, so the tint
			// stays on that slice only.
			m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(96,146,192,255));
			// From level 3, one placeholder circle per leaf is destroyed by index before its list
			// entries are removed below.
			if(m_currentLevel>2&&m_tempCircleList.Count>0)
				Destroy(m_tempCircleList[i]);
		}
		if(m_currentLevel>2&&m_tempCircleList.Count>0)
		{
			for(int i=0;i<m_leafList.Count;i++)
			{
				// Removing index 0 once per leaf drops exactly the entries just destroyed, so the
				// next call starts at index 0 again.
				m_tempCircleList.Remove(m_tempCircleList[0]);
			}
		}
		for(int i=0;i<m_leafList.Count;i++)
		{
			// Parenting makes each leaf travel with its slice. The leaf sprite is hidden and its
			// Bg child shown in its place.
			m_leafList[i].transform.SetParent(m_hideCircleList[i].transform);
			m_leafList[i].GetComponent<SpriteRenderer>().enabled=false;
			m_leafList[i].transform.Find("Bg").gameObject.SetActive(true);
		}
			yield return new WaitForSeconds(0.3f);
		// Three endings: exactly the required count for m_currentTest, too many, or too few (the
		// final else).
		if(m_leafList.Count==m_leafNum[m_currentTest])
		{
			for(int i=0;i<m_leafList.Count;i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,"time", 0.5f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.55f);

			for(int i=0;i<m_leafList.Count;i++)
			{
				// Seam lines between neighbouring slices are hidden: the first slice loses
				// Radius1, the last loses Radius0, and inner ones lose both. With a single leaf,
				// only the i==0 branch runs.
				if(i==0)
				{
					m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
				}
				else if(i==m_leafList.Count-1)
				{
					m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
				}
				else
				{
					m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
					m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
				}

				if(i==0)
				{
					// The first leaf stands for the whole group. It is placed on Point0 of the
					// m_hideLineList entry at index m_umbrellaList.Count, just past the umbrella
					// entries, and the other leaves are deactivated.
					m_leafList[i].transform.position=m_hideLineList[m_umbrellaList.Count].transform.Find("Radius3").Find("Point0").position;
				}
				else
				{
					m_leafList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.05f);

			float m_tempAngel=m_circle.transform.Find("Radius0").localEulerAngles.z;
			// The markers turn past the filled share: each unit is worth 360/m_sum degrees. For
			// example, sum 8 and leafNum 3 give 45 × 3 = 135, so z becomes the old angle minus
			// 135. The float cast keeps the fraction (360/7 is 51.43, not 51).
			m_circle.transform.Find("Radius0").localEulerAngles=new Vector3(0,0,-m_leafNum[m_currentTest]*(360/(float)m_sum[m_currentTest])+m_tempAngel);
			m_circle.transform.Find("Radius1").localEulerAngles=new Vector3(0,0,-m_leafNum[m_currentTest]*(360/(float)m_sum[m_currentTest])+m_tempAngel);
			m_circle.transform.Find("Radius2").localEulerAngles=new Vector3(0,0,-m_leafNum[m_currentTest]*(360/(float)m_sum[m_currentTest])+m_tempAngel);
			for(int i=0;i<m_leafList.Count;i++)
			{
				// The slices just filled are dropped from the front; an empty list afterwards
				// means the whole chart is filled.
				m_hideCircleList.Remove(m_hideCircleList[0]);
			}
			
			for(int i=0;i<m_circleList.Count;i++)
			{
				// The slices become clickable, and umbrellas, water and butterflies lose their
				// input. The leaves' own colliders are not changed here.
				m_circleList[i].GetComponent<MeshCollider>().enabled=true;
			}
			for(int i=0;i<m_umbrellaList.Count;i++)
			{
				m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled=false;
				m_umbrellaList[i].GetComponent<OnMouseAction>().enabled=false;
			}
			for(int i=0;i<m_waterList.Count;i++)
			{
				m_waterList[i].GetComponent<BoxCollider2D>().enabled=false;
				m_waterList[i].GetComponent<OnMouseAction>().enabled=false;
			}
			for(int i=0;i<m_butterflyList.Count;i++)
			{
				m_butterflyList[i].GetComponent<BoxCollider2D>().enabled=false;
				m_butterflyList[i].GetComponent<OnMouseAction>().enabled=false;
			}
			if(m_hideCircleList.Count==0)
			{
				// The numbers are parented to m_circle so they rise 1 unit with it before the test
				// is marked correct.
				for(int i=0;i<m_numList.Count;i++)
				{
					m_numList[i].transform.SetParent(m_circle.transform);
				}
				iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y+1,"time", 0.5f,"EaseType","linear"));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect=true;
				Finish();
			}
			else			
			{
				// Slices remain, so MoveNum carries on from m_moveIndex.
				StartCoroutine(MoveNum(m_moveIndex));
			}
		}
		else if(m_leafList.Count>m_leafNum[m_currentTest])
		{
			// Only the first m_leafNum slices go to the chart, and the extra slices stay where the
			// leaves landed. The wait is skipped when no slice is required, since nothing moves.
			for(int i=0;i<m_leafNum[m_currentTest];i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,"time", 0.5f,"EaseType","linear"));
			}
			if(m_leafNum[m_currentTest]>0)
				yield return new WaitForSeconds(0.55f);
			for(int i=m_leafNum[m_currentTest];i<m_leafList.Count;i++)
			{
				// Each extra slice turns to 90 minus the angle parsed from its name; a name that
				// is not numeric makes float.Parse throw.
				iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z",-float.Parse(m_hideCircleList[i].name)+90, "time", 0.5f,"EaseType","linear"));
			}
			for(int i=0;i<m_leafNum[m_currentTest];i++)
			{
				// Each placed slice gets its own band of three sorting orders, so later slices
				// draw over earlier ones. For example, at i = 2 the mesh gets 18, the sprites
				// under child 0 get 19, and the Bg under child 1 gets 20.
				m_hideCircleList[i].GetComponent<Renderer>().sortingOrder=12+3*i;
				for(int j=0;j<m_hideCircleList[i].transform.GetChild(0).childCount;j++)
				    m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder=13+3*i;
				m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder=14+3*i;
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=m_leafNum[m_currentTest];i<m_leafList.Count;i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f,"time", 0.6f,"EaseType","linear"));
			}
			// This search finds the leftmost extra slice. When m_leafNum is 0 it starts from 0, so
			// the result is at most 0; otherwise it starts from the first extra slice, which
			// exists because this branch has more leaves than required.
			float m_smallX=0;
			if(m_leafNum[m_currentTest]>0)
				m_smallX=m_hideCircleList[m_leafNum[m_currentTest]].transform.position.x;
			for(int i=m_leafNum[m_currentTest];i<m_leafList.Count;i++)
			{
				if(m_smallX>m_hideCircleList[i].transform.position.x)
					m_smallX=m_hideCircleList[i].transform.position.x;
			}
			yield return new WaitForSeconds(0.6f);
			m_currentTestIsCorrect=false;
			// The middle beacon goes 1.2 units left of the leftmost dropped slice, and the left
			// beacon goes to a fixed spot.
			p_beaconMiddle.transform.position = new Vector3(m_smallX-1.2f, 0, 0);
			p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0.0f);
			Finish();
		}
		else
		{
			// With too few leaves, all placed slices still go to the chart, and the missing slices
			// are then taken from m_circleList, offset by m_umbrellaList.Count.
			for(int i=0;i<m_leafList.Count;i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,"time", 0.5f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.55f);
			for(int i=m_leafList.Count;i<m_leafNum[m_currentTest];i++)
			{
				// The missing slices are raised to sorting order 9 and flash red, white, red, 0.3
				// s apart. For example, with 2 leaves out of 4 and 3 umbrellas, m_circleList[5]
				// and [6] flash.
				m_circleList[i+m_umbrellaList.Count].GetComponent<Renderer>().sortingOrder=9;
				m_circleList[i+m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255,0,0,255));
			}			
			yield return new WaitForSeconds(0.3f);
			for(int i=m_leafList.Count;i<m_leafNum[m_currentTest];i++)
			{
				m_circleList[i+m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255,255,255,255));
			}			
			yield return new WaitForSeconds(0.3f);
			for(int i=m_leafList.Count;i<m_leafNum[m_currentTest];i++)
			{
				m_circleList[i+m_umbrellaList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255,0,0,255));
			}			
			yield return new WaitForSeconds(0.3f);
			m_circle.transform.Find("Radius1").gameObject.SetActive(false);
			for(int i=m_leafList.Count;i<m_leafNum[m_currentTest];i++)
			{
				// The missing slices turn by the same name-based angle rule before falling to y =
				// -5.1.
				iTween.RotateTo(m_circleList[i+m_umbrellaList.Count], iTween.Hash("z",-float.Parse(m_circleList[i+m_umbrellaList.Count].name)+90, "time", 0.5f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.5f);

			for(int i=m_leafList.Count;i<m_leafNum[m_currentTest];i++)
			{
				iTween.MoveTo(m_circleList[i+m_umbrellaList.Count], iTween.Hash("y", -5.1f,"time", 0.6f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.6f);
			
			m_currentTestIsCorrect=false;
			// This branch implies m_leafNum is at least 1, so the index points at the last missing
			// slice, and the beacon sits 1.3 units left of it.
			p_beaconMiddle.transform.position = new Vector3(m_circleList[m_leafNum[m_currentTest]-1+m_umbrellaList.Count].transform.position.x-1.3f, 0, 0);
			p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0.0f);
			Finish();
		}
	}
	
	/// <summary>
	/// Mirrors LeafAnimation for butterflies, with a pink tint and m_butterflyNum as the target.
	/// Chart indexes are offset by the umbrella, leaf and water counts, so those entries must come
	/// before butterflies in m_hideLineList and m_circleList.
	/// </summary>
	IEnumerator ButterAnimation()
	{
		for(int i=0;i<m_butterflyList.Count;i++)
		{
			iTween.MoveTo(m_butterflyList[i], iTween.Hash("position", m_hideCircleList[i].transform.Find("Line").Find("Radius2").Find("Point").position,"time", 0.8f,"EaseType","linear"));
			iTween.ScaleTo(m_butterflyList[i], iTween.Hash("x", 0.6f,"y", 0.6f,"time", 0.8f,"EaseType","linear"));
		}
		yield return new WaitForSeconds(0.85f);
		
		for(int i=0;i<m_butterflyList.Count;i++)
		{
			m_hideCircleList[i].SetActive(true);
			m_hideCircleList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(250,173,189,255));
			// Placeholders are consumed from index 0 here as well, so they must match the
			// butterflies in order.
			if(m_currentLevel>2&&m_tempCircleList.Count>0)
				Destroy(m_tempCircleList[i]);
		}
		if(m_currentLevel>2&&m_tempCircleList.Count>0)
		{
			for(int i=0;i<m_butterflyList.Count;i++)
			{
				m_tempCircleList.Remove(m_tempCircleList[0]);
			}
		}
		for(int i=0;i<m_butterflyList.Count;i++)
		{
			m_butterflyList[i].transform.SetParent(m_hideCircleList[i].transform);
			m_butterflyList[i].GetComponent<SpriteRenderer>().enabled=false;
			m_butterflyList[i].transform.Find("Bg").gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.3f);
		if(m_butterflyList.Count==m_butterflyNum[m_currentTest])
		{
			for(int i=0;i<m_butterflyList.Count;i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,"time", 0.5f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.55f);
			
			for(int i=0;i<m_butterflyList.Count;i++)
			{
				if(i==0)
				{
					m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
				}
				else if(i==m_butterflyList.Count-1)
				{
					m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
				}
				else
				{
					m_hideCircleList[i].transform.Find("Line").Find("Radius1").gameObject.SetActive(false);
					m_hideCircleList[i].transform.Find("Line").Find("Radius0").gameObject.SetActive(false);
				}
				
				if(i==0)
				{
					// The label position skips the umbrella, leaf and water entries of
					// m_hideLineList.
					m_butterflyList[i].transform.position=m_hideLineList[m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].transform.Find("Radius3").Find("Point0").position;
				}
				else
				{
					m_butterflyList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.05f);
			
			float m_tempAngel=m_circle.transform.Find("Radius0").localEulerAngles.z;
			m_circle.transform.Find("Radius0").localEulerAngles=new Vector3(0,0,-m_butterflyNum[m_currentTest]*(360/(float)m_sum[m_currentTest])+m_tempAngel);
			m_circle.transform.Find("Radius1").localEulerAngles=new Vector3(0,0,-m_butterflyNum[m_currentTest]*(360/(float)m_sum[m_currentTest])+m_tempAngel);
			m_circle.transform.Find("Radius2").localEulerAngles=new Vector3(0,0,-m_butterflyNum[m_currentTest]*(360/(float)m_sum[m_currentTest])+m_tempAngel);
			for(int i=0;i<m_butterflyList.Count;i++)
			{
				m_hideCircleList.Remove(m_hideCircleList[0]);
			}
			
			for(int i=0;i<m_circleList.Count;i++)
			{
				m_circleList[i].GetComponent<MeshCollider>().enabled=true;
			}
			for(int i=0;i<m_umbrellaList.Count;i++)
			{
				m_umbrellaList[i].GetComponent<BoxCollider2D>().enabled=false;
				m_umbrellaList[i].GetComponent<OnMouseAction>().enabled=false;
			}
			for(int i=0;i<m_waterList.Count;i++)
			{
				m_waterList[i].GetComponent<BoxCollider2D>().enabled=false;
				m_waterList[i].GetComponent<OnMouseAction>().enabled=false;
			}
			// Here the leaves lose their input, while the butterflies keep their colliders.
			for(int i=0;i<m_leafList.Count;i++)
			{
				m_leafList[i].GetComponent<BoxCollider2D>().enabled=false;
				m_leafList[i].GetComponent<OnMouseAction>().enabled=false;
			}
			if(m_hideCircleList.Count==0)
			{
				for(int i=0;i<m_numList.Count;i++)
				{
					m_numList[i].transform.SetParent(m_circle.transform);
				}
				iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y+1,"time", 0.5f,"EaseType","linear"));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect=true;
				Finish();
			}
			else			
			{
				StartCoroutine(MoveNum(m_moveIndex));
			}
		}
		else if(m_butterflyList.Count>m_butterflyNum[m_currentTest])
		{
			for(int i=0;i<m_butterflyNum[m_currentTest];i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,"time", 0.5f,"EaseType","linear"));
			}
			if(m_butterflyNum[m_currentTest]>0)
				yield return new WaitForSeconds(0.55f);
			for(int i=m_butterflyNum[m_currentTest];i<m_butterflyList.Count;i++)
			{
				// The rotation, sorting bands and drop below follow the same rules as the leaf
				// branch.
				iTween.RotateTo(m_hideCircleList[i], iTween.Hash("z",-float.Parse(m_hideCircleList[i].name)+90, "time", 0.5f,"EaseType","linear"));
			}
			for(int i=0;i<m_butterflyNum[m_currentTest];i++)
			{
				m_hideCircleList[i].GetComponent<Renderer>().sortingOrder=12+3*i;
				for(int j=0;j<m_hideCircleList[i].transform.GetChild(0).childCount;j++)
					m_hideCircleList[i].transform.GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder=13+3*i;
				m_hideCircleList[i].transform.GetChild(1).Find("Bg").GetComponent<SpriteRenderer>().sortingOrder=14+3*i;
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=m_butterflyNum[m_currentTest];i<m_butterflyList.Count;i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("y", -5.1f,"time", 0.6f,"EaseType","linear"));
			}
			float m_smallX=0;
			if(m_butterflyNum[m_currentTest]>0)
				m_smallX=m_hideCircleList[m_butterflyNum[m_currentTest]].transform.position.x;
			for(int i=m_butterflyNum[m_currentTest];i<m_butterflyList.Count;i++)
			{
				if(m_smallX>m_hideCircleList[i].transform.position.x)
					m_smallX=m_hideCircleList[i].transform.position.x;
			}
			yield return new WaitForSeconds(0.6f);
			m_currentTestIsCorrect=false;
			p_beaconMiddle.transform.position = new Vector3(m_smallX-1.2f, 0, 0);
			p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0.0f);
			Finish();
		}
		else
		{
			for(int i=0;i<m_butterflyList.Count;i++)
			{
				iTween.MoveTo(m_hideCircleList[i], iTween.Hash("position", m_circle.transform.Find("Point").position,"time", 0.5f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.55f);
			for(int i=m_butterflyList.Count;i<m_butterflyNum[m_currentTest];i++)
			{
				// For example, with 2 umbrellas, 1 leaf, 0 water and 1 of 3 butterflies,
				// m_circleList[4] and [5] flash.
				m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].GetComponent<Renderer>().sortingOrder=9;
				m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255,0,0,255));
			}			
			yield return new WaitForSeconds(0.3f);
			for(int i=m_butterflyList.Count;i<m_butterflyNum[m_currentTest];i++)
			{
				m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255,255,255,255));
			}			
			yield return new WaitForSeconds(0.3f);
			for(int i=m_butterflyList.Count;i<m_butterflyNum[m_currentTest];i++)
			{
				m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255,0,0,255));
			}			
			yield return new WaitForSeconds(0.3f);
			m_circle.transform.Find("Radius1").gameObject.SetActive(false);
			for(int i=m_butterflyList.Count;i<m_butterflyNum[m_currentTest];i++)
			{
				iTween.RotateTo(m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count], iTween.Hash("z",-float.Parse(m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].name)+90, "time", 0.5f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=m_butterflyList.Count;i<m_butterflyNum[m_currentTest];i++)
			{
				iTween.MoveTo(m_circleList[i+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count], iTween.Hash("y", -5.1f,"time", 0.6f,"EaseType","linear"));
			}
			yield return new WaitForSeconds(0.6f);
			
			m_currentTestIsCorrect=false;
			// This index is valid only when m_circleList holds umbrella, leaf and water slices
			// before the butterflies.
			p_beaconMiddle.transform.position = new Vector3(m_circleList[m_butterflyNum[m_currentTest]-1+m_umbrellaList.Count+m_leafList.Count+m_waterList.Count].transform.position.x-1.3f, 0, 0);
			p_beaconLeft.transform.position = new Vector3(-6.5f, -0.8f, 0.0f);
			Finish();
		}
	}
	
	IEnumerator ZeroAnimation()
	{
		// The player and the left beacon jump to fixed spots, with the beacon at x = -10.
		p_player.transform.position=new Vector3(-4.7f,-3.68f,0);
		p_beaconLeft.transform.position = new Vector3(-10, 0, 0.0f);
		for(int i=0;i<m_numList.Count;i++)
		{
			// The numbers are parented so they sink 3.17 units with the chart.
			m_numList[i].transform.SetParent(m_circle.transform);
		}
		iTween.MoveTo(m_circle, iTween.Hash("y", m_circle.transform.position.y-3.17f,"time", 0.5f,"EaseType","linear"));
		yield return new WaitForSeconds(0.5f);
		m_currentTestIsCorrect=false;
		// The test is marked wrong, and the middle beacon is placed at a fixed x of 1.55 before
		// Finish.
		p_beaconMiddle.transform.position = new Vector3(1.55f, 0, 0);
		Finish();
	}
}
