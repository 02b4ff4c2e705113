/*
 * Turns off resource debug mode, then starts the resource download at scene start.
 */
using UnityEngine;

public class ResourceStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ResourceManager.Instance.isDebug = false;
		ResourceManager.Instance.StartDownload ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
