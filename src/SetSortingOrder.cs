/*
 * Applies sortingOrder, 4 by default, to the Renderer at Start.
 */
using UnityEngine;

public class SetSortingOrder : MonoBehaviour {
	public int sortingOrder = 4;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
	
}
