/*
 * Each frame that the left button is held, eases the object halfway toward the cursor's world x,
 * and also its y when IsMoveY is set, but only while the cursor's y is inside Min..Max; clearing
 * IsMouse stops all movement.
 */
using UnityEngine;

public class MeasurementConcepts_MouseMove : MonoBehaviour {
	
	private Vector3 targetPos;
	private Vector3 mouseScreenSpace;
	private Vector3 targetScreenSpace;
	private bool isMoveY = false;
	private bool isFollow;
	private bool isMouse = true;
	public bool IsMouse{
	  get{return isMouse;}
		set{isMouse = value;}
	}
	public bool IsFollow{
		get{return isFollow;}
		set{isFollow = value;}
	}
	
	float mMin = -3.2f;
	float mMax = 6f;
	
	float D_value;//与鼠标点击位置的差值；
	public float Min{
		get{return mMin;}
		set{mMin = value;}
	}
	public float Max{
		get{return mMax;}
		set{mMax = value;}
	}
	
	public bool IsMoveY{
		get{return isMoveY;}
		set{isMoveY = value;}
	}
	
	void Update(){
		if(isMouse){
			targetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
			// Holds the cursor in world space; its z is then replaced with the object's screen
			// depth.
			mouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mouseScreenSpace.z = targetScreenSpace.z;
			if(Input.GetMouseButtonDown(0)){
				// Set only on the press frame, so the offset stays fixed for the rest of the drag.
				D_value = transform.position.x - mouseScreenSpace.x;
			}
			if(mouseScreenSpace.y < mMax && mouseScreenSpace.y > mMin && Input.GetMouseButton(0)){
				if(isFollow){
					targetPos.x = mouseScreenSpace.x;
				}else{
					targetPos.x = mouseScreenSpace.x + D_value;
				}
				
				if(isMoveY){
					if(isFollow){
						targetPos.y = mouseScreenSpace.y;
					}else{
						targetPos.y = mouseScreenSpace.y + D_value;
					}
				}else{
					targetPos.y = transform.position.y;
				}
				targetPos.z = transform.position.z;
				
				// Lerp by 0.5 closes half the remaining gap each frame, so a 4 unit gap becomes 2,
				// then 1.
				transform.position = Vector3.Lerp(transform.position, targetPos, 0.5f);
			}
		}
	}
}
