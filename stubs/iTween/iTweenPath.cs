// Stand-in for iTween's path component: the nodes of a path laid out on an object, for tweens to follow. It draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public int nodeCount;
	public List<Vector3> nodes = new List<Vector3>();
}
