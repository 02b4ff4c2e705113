/*
 * Each frame while IsMouse is on, this drags the object with the left mouse button by turning the
 * mouse position into world coordinates and easing the object toward a target point. On press it
 * stores the object-to-mouse offset. While the button is held, and only when the mouse world Y
 * lies strictly between Min and Max, X (and Y when IsMoveY) either track the mouse directly
 * (IsFollow) or keep that offset.
 */
using UnityEngine;

public class MACMeasureIt_MouseMove : MonoBehaviour {
    private Vector3 targetPos;//放置目标坐标
    private Vector3 mouseScreenSpace;//记录鼠标屏幕位置
    private Vector3 targetScreenSpace;

    private bool isMoveY=false;//是否在Y轴移动
    private bool isFollow;//跟随效果
    private bool isMouse=true;//是否用鼠标控制移动
    private float mMin;//Y轴最小值
    private float mMax;//Y轴最大值
    private float D_value;//两个世界坐标的差值，用于更自然的跟随
    private float D_valueY;//Y轴上两个世界坐标的差值
    /// <summary>
    /// Default Y band is -3.2 to 6.0.
    /// </summary>
    public MACMeasureIt_MouseMove() {
        mMin = -3.2f;
        mMax = 6.0f;
    }

    public bool IsMouse {//设置是否用鼠标控制移动
		get { return isMouse; }
		set { isMouse = value; }
	}


    public  bool IsFollow{//设置是否有跟随效果
		get { return isFollow; }
		set { isFollow =value; }
	}
    public float Min {//设置Y轴最小值
        get { return mMin; }
        set { mMin = value; }
    }
    public float Max {//设置Y轴最大值
        get { return mMax; }
        set { mMax = value; }
    }

    public  bool IsMoveY{
		get { return isMoveY; }
		set { isMoveY=value; }
	}




	void Update() {
		if(isMouse){
			targetScreenSpace =Camera.main.WorldToScreenPoint(transform.position);       
			mouseScreenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);  
			//获得物体的屏幕坐标z轴的值，然后放入到鼠标里，来形成一一映射
			mouseScreenSpace.z =targetScreenSpace.z;
			//当鼠标左键按下去的时候记录鼠标位置和物体位置的差值
			if (Input.GetMouseButtonDown(0))
			{
				// The offset is taken only on the press frame. For example, object x 2 and mouse x
				// 0.5 give 1.5, so moving the mouse to 1 targets x 2.5.
				D_value =transform.position.x-mouseScreenSpace.x; 
				D_valueY =transform.position.y-mouseScreenSpace.y;
			}
		    // The bounds are strict, so a mouse Y exactly at Min or Max stops movement.
		    if (mouseScreenSpace.y < mMax && mouseScreenSpace.y > mMin)
		    { 
				//当鼠标左键拖拽时
			    if (Input.GetMouseButton(0))
			    {
				    if(isFollow){//如果开启跟随效果，则放置的目标点直接是鼠标映射点
					    		targetPos.x =mouseScreenSpace.x;
				        		 }else{//如果没有跟随效果，则放置的目标点是鼠标映射的点+偏移量
				               	   targetPos.x =mouseScreenSpace.x + D_value;
				              	 }

				    if (isMoveY)
				    { //判断是否在Y轴移动
					    		if(isFollow){//如果开启跟随效果，则放置的目标点就是鼠标映射的直接点
		                  			targetPos.y = mouseScreenSpace.y;
					                   }else{//如果没有跟随效果，则放置的目标点是鼠标映射的点+偏移量
				                    	targetPos.y = mouseScreenSpace.y + D_valueY;
				                         }
				              }
                    else
                    { //如果不是在Y轴移动，则放置的Y坐标就是原来距离摄像机的一个固定量
                        // Y is held at its current value.
                        targetPos.y = transform.position.y;
                    }
 
					// Z never changes. The 0.5 lerp halves the remaining gap each frame, so a gap
					// of 4 becomes 2, then 1.
					targetPos.z =transform.position.z;
					//利用插值计算出一个在开始位置和目标位置之间的一个点（这样可以得到一个平滑移动的效果）
					transform.position = Vector3.Lerp(transform.position, targetPos, 0.5f);
			}
		  }
		}
	}
}
