/*
 * Copies the iTweenPath nodes into a plain array at start, then moves this object along them
 * linearly at speed 0.5, ping-ponging back and forth.
 */
using UnityEngine;

public class Paths : MonoBehaviour {

	public iTweenPath ipath;
	public Vector3[] paths;
	// Use this for initialization
	void Start () {
		paths = new Vector3[ipath.nodeCount];
		for(int i=0;i<ipath.nodeCount;i++)
		{
			paths[i] = ipath.nodes[i];
		}

		iTween.MoveTo(gameObject,iTween.Hash("path",paths,"easeType",iTween.EaseType.linear,"LoopType",iTween.LoopType.pingPong,"speed",0.5f,"movetopath",true));

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
