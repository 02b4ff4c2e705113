/*
 * While IsMouse is on, moves this object toward the cursor every frame in which the left button is
 * held and the cursor's world y is strictly between mMin and mMax. The horizontal gap between
 * object and cursor is taken on the press frame and kept unless IsFollow is set. The object's y
 * follows the cursor only when IsMoveY is true; otherwise y stays where it is.
 */
using UnityEngine;

public class Measurement_MouseMove : MonoBehaviour {

    private Vector3 targetPos; //对象的坐标  
	private Vector3 mouseScreenSpace;  
	private Vector3 targetScreenSpace; 

    private bool isMoveY = false;
    private bool isFollow = false;
    private bool isMouse=true;
    private float mMin = -3.2f;
    private float mMax = 6f;

    /// <summary>
    /// X distance from the cursor to the object, captured on the frame the button goes down.
    /// </summary>
    private float D_value;

    public bool IsMouse
    {
        get
        {
            return isMouse;
        }
        set
        {
            isMouse = value;
        }
    }

    public bool IsFollow
    {
        get
        {
            return isFollow;
        }
        set
        {
            isFollow = value;
        }
    }

    public float Min
    {
        get
        {
            return mMin;
        }
        set
        {
            mMin = value;
        }
    }
    public float Max
    {
        get
        {
            return mMax;
        }
        set
        {
            mMax = value;
        }
    }
    public bool IsMoveY
    {
        get
        {
            return isMoveY;
        }
        set
        {
            isMoveY = value;
        }
    }
	
	//Update is called once per frame  
	void Update ()
	{
        if (isMouse)
        {
            //将物体的世界坐标转为2D的屏幕坐标   
            targetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);

            //鼠标的屏幕坐标转为世界坐标 
            mouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // This z is set after the conversion, and the target's z is taken from the transform
            // below.
            mouseScreenSpace.z = targetScreenSpace.z;

            //Input.GetMouseButton 在用户按下鼠标按钮时返回true，在用户放开鼠标按钮前每帧都会返回true。 
            if (Input.GetMouseButtonDown(0))
            {
                D_value = transform.position.x - mouseScreenSpace.x;

            }

            if (mouseScreenSpace.y < mMax && mouseScreenSpace.y > mMin && Input.GetMouseButton(0))
            {
                if (isFollow)
                {
                    targetPos.x = mouseScreenSpace.x;
                }
                else
                {
                    targetPos.x = mouseScreenSpace.x + D_value;
                }
                if (isMoveY)
                {
                    if (isFollow)
                    {
                        targetPos.y = mouseScreenSpace.y;
                    }
                    else
                    {
                        // The x offset D_value is also added to y here.
                        targetPos.y = mouseScreenSpace.y + D_value;
                    }
                }
                else
                {
                    targetPos.y = transform.position.y;
                }
                targetPos.z = transform.position.z;
                // A Lerp factor of 0.5 covers half the remaining gap each frame: from x 0 toward
                // 4, the object moves to 2, then 3, then 3.5.
                transform.position = Vector3.Lerp(transform.position,targetPos,0.5f);
            }
        }
	}	
	
}
