/*
 * Changes the shared MCMeasureItWithObjectsManager.m_distance by 0.1 per GUI event during a
 * horizontal drag: leftward motion lowers it toward 0.1, and rightward motion raises it toward 5.
 */
using UnityEngine;
public class MeasurementConcepts_MouseTranslation : MonoBehaviour {
	public bool IsDrag = true;
	
	private  Vector2 first;
	private  Vector2 secomd;
	
	private  int currentLevel;
	
	
	void Start(){
		currentLevel = GameController.Instance.currentLevel;
		
	}
	void OnGUI()
	{
		if (Event.current.type == EventType.MouseMove)
		{
			first = Event.current.mousePosition;
		}
		if (Event.current.type == EventType.MouseDrag)
		{
			secomd = Event.current.mousePosition;
		}
		if (secomd.x < first.x)
		{
			if (MCMeasureItWithObjectsManager.m_distance > 0.1f) {
				MCMeasureItWithObjectsManager.m_distance -= 0.1f;
			}
			else {
				MCMeasureItWithObjectsManager.m_distance = 0.1f;
			}
		}
		if (secomd.x > first.x)
		{
			if (MCMeasureItWithObjectsManager.m_distance < 5.0f) {
				MCMeasureItWithObjectsManager.m_distance += 0.1f;
			}
			else {
				MCMeasureItWithObjectsManager.m_distance = 5.0f;
			}
		}
		// The latest drag point becomes the base, so each event is compared with the one before
		// it.
		first = secomd;
	}
}
