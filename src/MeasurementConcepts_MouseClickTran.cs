/*
 * Drags this object with the left mouse button: OnMouseDown runs as a coroutine and moves the
 * object once per fixed update until the button is released. The X and Y flags choose which axes
 * follow, Min and Max bound the cursor's world y, and IsFollow chooses between snapping to the
 * cursor and keeping the grab offset.
 */
using UnityEngine;
using System.Collections;

public class MeasurementConcepts_MouseClickTran : MonoBehaviour {
	
	private Vector3 targetWorldSpace;
	private Vector3 targetScreenSpace;
	private Vector3 mouseScreenSpace;
	private Vector3 Offset;
	private Transform obj;
	private Vector3 mousePos;
	
	private bool isFollow = false;
	private bool Y = true;
	private bool X = true;
	public bool IsFollow{
		get{return isFollow;}
		set{isFollow = value;}
	}
	public bool xLock{
		get{return X;}
		set{X = value;}
	}
	public bool yLock{
		get{return Y;}
		set{Y = value;}
	}
	private float mMin = -5.4f;
	private float mMax = 5.2f;
	public float Min{
		get{return mMin;}
		set{mMin = value;}
	}
	public float Max{
		get{return mMax;}
		set{mMax = value;}
	}
	void Start () {
	
	}
	
	IEnumerator OnMouseDown(){
		obj = this.transform;
		// The object's screen depth is reused as the cursor's z, so ScreenToWorldPoint gives
		// points on the object's depth plane.
		targetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
		
		mouseScreenSpace = Input.mousePosition;
		mouseScreenSpace.z = targetScreenSpace.z;
		
		// Grab offset example: an object at (2,1) clicked at world (1.5,1) gives (0.5,0), so a
		// cursor at (3,1) puts the object at (3.5,1).
		Offset = transform.position - Camera.main.ScreenToWorldPoint(mouseScreenSpace);
		
		while(Input.GetMouseButton(0)){
			mouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenSpace.z);
			mousePos = Camera.main.ScreenToWorldPoint(mouseScreenSpace);
					// On every branch, the object stays still while the cursor's y is outside the
					// open range between Min and Max.
					if(X && Y && mousePos.y < mMax && mousePos.y > mMin){
						if(isFollow){
							targetWorldSpace = mousePos;
							obj.position = targetWorldSpace;
						}else{
							targetWorldSpace = mousePos + Offset;
							obj.position = targetWorldSpace;
						}
					}else if(Y && mousePos.y < mMax && mousePos.y > mMin){
						if(isFollow){
							targetWorldSpace.y = mousePos.y;
							// The two-argument Vector3 sets z to 0.
							obj.position = new Vector3(obj.position.x,targetWorldSpace.y);
						}else{
							targetWorldSpace.y = mousePos.y + Offset.y;
							obj.position = new Vector3(obj.position.x,targetWorldSpace.y);
						}
				}else if(X && mousePos.y < mMax && mousePos.y > mMin){
					if(isFollow){
							targetWorldSpace.x = mousePos.x;
							obj.position = new Vector3(targetWorldSpace.x , obj.position.y );
					}else{
							targetWorldSpace.x = mousePos.x + Offset.x;
							obj.position = new Vector3(targetWorldSpace.x , obj.position.y );
					}
				}
				
			yield return new WaitForFixedUpdate();
		}
	}	
}
