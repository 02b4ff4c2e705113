/*
 * Rebroadcasts this object's Unity mouse callbacks as one static event carrying the object and
 * "enter", "exit", "down" or "up"; Manager subclasses listen to it.
 */
using UnityEngine;

public class OnMouseAction : MonoBehaviour {
	public delegate void MouseAction(GameObject sender, string eventString);
	public static event MouseAction OnAction;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseEnter() {
		if(OnAction != null)
			OnAction(gameObject, "enter");
	}
	void OnMouseExit() {
		if(OnAction != null)
			OnAction(gameObject, "exit");
	}
	void OnMouseDown() {
		if(OnAction != null)
			OnAction(gameObject, "down");
	}
	void OnMouseUp() {
		if(OnAction != null)
			OnAction(gameObject, "up");
	}
}
