/*
 * Drags the attached object with the mouse while the left button stays held after a click on its
 * collider. Each step maps the cursor to world space at the object's screen depth and moves the
 * object on x, y or both, per the two flags. It moves only while the cursor's world y lies
 * strictly between Min and Max. With follow off, the grab offset is kept so the object does not
 * jump.
 */
using UnityEngine;
using System.Collections;

public class PerimeterMouseClickTran : MonoBehaviour {
	Vector3 targetWorldSpace;
	Vector3 targetScreenSpace;
	Vector3 mouseScreenSpace;
	Vector3 Offset;
	Transform obj;
	Vector3 mousePos;
	bool isFollow;
	bool Y;
	bool X;
	float mMin;
	float mMax;
	
	
	/// <summary>
	/// Defaults let both axes move within a y band of -2.5 to -0.5, keeping the grab offset.
	/// </summary>
	public PerimeterMouseClickTran()
	{
		Y = true;
		X = true;
		mMin =  -2.5f;
		mMax = -0.5f;
		isFollow = false;
	}
	public  bool  IsFollow {
		get {
			return isFollow;
		}
		set {
			isFollow = value;
		}
	}
	
	/// <summary>
	/// True lets the object follow the cursor on x.
	/// </summary>
	public  bool  xLock {
		get {
			return X;
		}
		set {
			X = value;
		}
	}
	
	public  bool  yLock {
		get {
			return Y;
		}
		set {
			Y = value;
		}
	}
	
	public  float  Min {
		get {
			return mMin;
		}
		set {
			mMin = value;
		}
	}
	
	public  float  Max {
		get {
			return mMax;
		}
		set {
			mMax = value;
		}
	}
	// Use this for initialization
	void Start () {
		obj = transform;
	}
	
	IEnumerator OnMouseDown() {

		targetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
		mouseScreenSpace = Input.mousePosition;
		// Using the object's screen depth makes ScreenToWorldPoint return a point at the object's
		// distance from the camera.
		mouseScreenSpace.z = targetScreenSpace.z;
		
		// For example, an object at x 1 grabbed at x 0.8 gives an x offset of 0.2, added back at
		// every step.
		Offset = transform.position - Camera.main.ScreenToWorldPoint(mouseScreenSpace);
		while(Input.GetMouseButton(0)) {
			mouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenSpace.z);
			mousePos = Camera.main.ScreenToWorldPoint(mouseScreenSpace);
			
			// Every branch repeats the band test, so once the cursor leaves the band the object
			// stays put until the cursor returns.
			if( X && Y && mousePos.y < mMax && mousePos.y > mMin)
			{
				if(isFollow == true)
				{
					targetWorldSpace = mousePos;
					obj.position = targetWorldSpace;
				}
				else{
					targetWorldSpace  = mousePos + Offset;
					obj.position = targetWorldSpace;
				}
			}
			else if(Y && mousePos.y < mMax && mousePos.y > mMin)
			{
				if(isFollow == true)
				{
					targetWorldSpace.y = mousePos.y;
				
					// The object's own z is kept, so a single-axis drag stays on its plane.
					obj.position = new Vector3(obj.position.x,  targetWorldSpace.y, obj.position.z);
				}
				else{
					targetWorldSpace.y = mousePos.y + Offset.y;
				
					obj.position = new Vector3(obj.position.x,  targetWorldSpace.y, obj.position.z);
				}
			}
			else if(X  && mousePos.y < mMax && mousePos.y > mMin)
			{
				if(isFollow == true)
				{
					targetWorldSpace.x = mousePos.x;
				
					obj.position = new Vector3(targetWorldSpace.x, obj.position.y, obj.position.z);
				}
				else{
					targetWorldSpace.x = mousePos.x + Offset.x;
				
					obj.position = new Vector3(targetWorldSpace.x, obj.position.y, obj.position.z);
				}
			}
			
			// The loop checks the button and repositions once per physics step until the button is
			// released.
			yield return new WaitForFixedUpdate();
		}
	}
}
