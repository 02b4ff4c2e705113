/*
 * Lets the player drag this object with the left mouse button. On a click, a coroutine records the
 * cursor's offset from the object, then moves the object to the cursor's world position once per
 * fixed update while the button stays down. The X and Y flags choose which axes follow the cursor.
 * Moves are skipped while the cursor's world y is outside the open range between mMin and mMax.
 * IsFollow chooses between snapping the object to the cursor and keeping the grab offset.
 */
using UnityEngine;
using System.Collections;

public class Measurement_MouseClickTran : MonoBehaviour {

    private Vector3 targetWorldSpace;   //对象的世界坐标 
    private Vector3 targetScreenSpace;  //对象的屏幕坐标 
    private Vector3 mouseScreenSpace;
    private Vector3 Offset;
    Transform obj;
    Vector3 mousePos;

    private bool isFollow = false;
    private bool Y =true;
    private bool X =true;
    private float mMin = -5.4f;
    private float mMax = 5.2f;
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
    /// <summary>
    /// True lets a drag move the object along x; false keeps x where it is.
    /// </summary>
    public bool xLock
    {
        get
        {
            return X;
        }
        set
        {
            X = value;
        }
    }
    public bool yLock
    {
        get
        {
            return Y;
        }
        set
        {
            Y = value;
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
   

   /// <summary>
   /// Unity runs an OnMouseDown that returns IEnumerator as a coroutine, so the loop below keeps
   /// running across frames until the left button is released.
   /// </summary>
   IEnumerator OnMouseDown()
   {
       obj = transform;
       //将物体的世界坐标转为2D的屏幕坐标 
       targetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);

       //鼠标的屏幕坐标 
       mouseScreenSpace = Input.mousePosition;

       // Input.mousePosition has a z of 0; giving it the object's screen depth makes
       // ScreenToWorldPoint return a point on the object's depth plane.
       mouseScreenSpace.z = targetScreenSpace.z;
       //计算对象与鼠标之间的偏移量 

       Offset = transform.position - Camera.main.ScreenToWorldPoint(mouseScreenSpace);
       //这样做才不会让对象瞬移，更具有真实感 

       while (Input.GetMouseButton(0))
       {
           mouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenSpace.z);
           //得到鼠标的世界坐标 
           mousePos = Camera.main.ScreenToWorldPoint(mouseScreenSpace);
           if (X&&Y&& mousePos.y < mMax && mousePos.y > mMin)
           {
               if (isFollow)
               {
                   targetWorldSpace = mousePos;
                   obj.position = targetWorldSpace;
               }
               else
               {
                   // Keeping the grab offset: an object at x 2 clicked at x 1.5 gives Offset.x
                   // 0.5, so a cursor at x 3 puts the object at x 3.5.
                   targetWorldSpace = mousePos + Offset;
                   obj.position = targetWorldSpace;
               }
            }
           else if(Y&&mousePos.y < mMax && mousePos.y > mMin)
           {
               if (isFollow)
               {
                   targetWorldSpace.y = mousePos.y;
                   // The two-argument Vector3 constructor sets z to 0 here.
                   obj.position = new Vector3(obj.position.x, targetWorldSpace.y);
               }
               else
               {
                   targetWorldSpace.y = mousePos.y + Offset.y;
                   obj.position = new Vector3(obj.position.x, targetWorldSpace.y);
               }
            }
            else if (X && mousePos.y < mMax && mousePos.y > mMin)
            {
                if (isFollow)
                {
                    targetWorldSpace.x = mousePos.x;
                    obj.position = new Vector3(targetWorldSpace.x, obj.position.y);
                }
                else
                {
                    targetWorldSpace.x = mousePos.x + Offset.x;
                    obj.position = new Vector3(targetWorldSpace.x, obj.position.y);
                }
            }
           
           
            //等待下一次物理更新再继续 
            yield return new WaitForFixedUpdate();

       }



   }
    
}
