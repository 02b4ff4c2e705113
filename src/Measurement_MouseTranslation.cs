/*
 * Turns horizontal mouse drags into 0.1 steps of MeasureItWithObjectsManager.m_distance: a
 * leftward drag lowers it and a rightward drag raises it.
 */
using UnityEngine;

public class Measurement_MouseTranslation : MonoBehaviour
{
    Vector2 first;
    Vector2 secomd;
    public bool IsDrag = true;
    private int currentLevel;
    void Start()
    {
        currentLevel = GameController.Instance.currentLevel;
    }
    void OnGUI()
    {
        //首次触发
        if (Event.current.type == EventType.MouseDown)
            first = Event.current.mousePosition;
        //拖动中不断触发
        if (Event.current.type == EventType.MouseDrag)
            secomd = Event.current.mousePosition;
        //最后的触发移动结果
        if (secomd.x < first.x)
        {
            // The floor takes hold one call later: 0.15 drops to 0.05, and the next leftward call
            // sets it to 0.1.
            if (MeasureItWithObjectsManager.m_distance > 0.1f)
            {
                MeasureItWithObjectsManager.m_distance -= 0.1f;
            }
            else
            {
                MeasureItWithObjectsManager.m_distance = 0.1f;
            }
        }
        if (secomd.x > first.x)
        {
            if (MeasureItWithObjectsManager.m_distance < 5)
            {
                MeasureItWithObjectsManager.m_distance += 0.1f;
            }
            else
            {
                MeasureItWithObjectsManager.m_distance = 5f;
            }
        }
        // Carrying the drag position over stops changes until the next drag event moves the mouse.
        first = secomd;
    }
}
