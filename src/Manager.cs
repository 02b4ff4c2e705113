/*
 * Base for scene managers: MouseActions is subscribed to OnMouseAction's static event only while
 * the manager is enabled.
 */
using UnityEngine;

public abstract class Manager : MonoBehaviour
{
	void OnEnable() {
		OnMouseAction.OnAction += MouseActions;
	}
	
	void OnDisable() {
		OnMouseAction.OnAction -= MouseActions;
	}

	protected abstract void MouseActions(GameObject sender, string eventString);
}
