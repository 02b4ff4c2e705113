/*
 * On any 2D collision, notifies the object named Manager and passes this object.
 */
using UnityEngine;

public class OnPlayerCollideBoundary : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D collision) {
		GameObject.Find("Manager").SendMessage("OnPlayerCollideWithBeacon", gameObject);
	}
}
