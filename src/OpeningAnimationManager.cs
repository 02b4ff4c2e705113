/*
 * Waits three seconds after the scene starts, then loads the "start" scene synchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class OpeningAnimationManager : MonoBehaviour {

	AsyncOperation async;
	// Use this for initialization
	void Start () {
		StartCoroutine (LoadScene (3f));
	}

	IEnumerator LoadScene (float time) {
		yield return new WaitForSeconds(time);
		SceneManager.LoadScene ("start");

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
