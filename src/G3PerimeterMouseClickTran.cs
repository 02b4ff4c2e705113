/*
 * Lets the mouse drag this object within a band of world Y values, and can limit the drag to one
 * axis. Start caches the transform. OnMouseDown then runs as a coroutine that loops while the left
 * button is held. On each step it turns the cursor into a world point at the object's screen depth
 * and moves the object if that point is inside the band.
 */
using System.Collections.Generic;

using UnityEngine;

public class G3PerimeterMouseClickTran:MonoBehaviour {

    private Vector3 targetWorldSpace;
    private Vector3 targetScreenSpace;
    private Vector3 mouseScreenSpace;
    private Vector3 Offset = new Vector3();
    private Transform obj;
    private Vector3 mousePos;

    /// <summary>
    /// When true the object snaps to the cursor; when false it keeps its grab offset.
    /// </summary>
    private bool isFollow = false;
    public bool IsFollow {
        get { return isFollow; }
        set { isFollow = value; }
    }

    //x,yの移動制御
    private bool Y = true;
    /// <summary>
    /// True allows movement on that axis; when both are false the object never moves.
    /// </summary>
    private bool X = true;

    public bool xLock{
        get { return X; }
        set { this.X = value; }
    }

    public bool yLock{
        get { return Y; }
        set { this.Y = value; }
    }

    //軸の移動制御
    private float mYMin = -2.5f;
    /// <summary>
    /// Exclusive bounds on the cursor's world Y. Outside them the object stays put for that step,
    /// even in X-only mode.
    /// </summary>
    private float mYMax = -0.5f;

    public float Min {
        get { return mYMin; }
        set { this.mYMin = value; }
    }

    public float Max {
        get { return mYMax; }
        set {  this.mYMax = value; }
    }
    //Y軸制限   


    /// <summary>
    /// 移動対象のTransformを取得
    /// </summary>
    void Start() {
        obj = transform;
    }

    //OnmouseDown
    /// <summary>
    /// ドラッグして決められた範囲内で移動
    /// </summary>
    System.Collections.IEnumerator OnMouseDown() {
        //ワールドスペースをスクリーンスペースに変換
        targetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
        //マウスのスクリーンスペースを更新
        mouseScreenSpace = Input.mousePosition;
        // Using the object's screen depth makes ScreenToWorldPoint return a point in the object's
        // plane.
        mouseScreenSpace.z = targetScreenSpace.z;
        //差を求める
        Offset = transform.position - Camera.main.ScreenToWorldPoint(mouseScreenSpace);

        //Up時までループ
        while (Input.GetMouseButton(0)) {
            mouseScreenSpace = new Vector3(Input.mousePosition.x,
                Input.mousePosition.y, targetScreenSpace.z);

            mousePos = Camera.main.ScreenToWorldPoint(mouseScreenSpace);
            if (X && Y && (mousePos.y < mYMax) && (mousePos.y > mYMin)) {
                if (isFollow == true) {
                    targetWorldSpace = mousePos;
                    obj.position = targetWorldSpace;
                } else {
                    targetWorldSpace = mousePos + Offset;
                    obj.position = targetWorldSpace;
                }
            } else if (Y && (mousePos.y < mYMax) && (mousePos.y > mYMin)) {
                if (isFollow == true) {
                    targetWorldSpace.y = mousePos.y;
                    // The two-argument Vector3 sets z to 0.
                    obj.position = new Vector3(obj.position.x, targetWorldSpace.y);
                } else {
                    targetWorldSpace.y = mousePos.y + Offset.y;
                    obj.position = new Vector3(obj.position.x, targetWorldSpace.y);
                }

            } else if (X && (mousePos.y < mYMax) && (mousePos.y > mYMin)) {
                if (isFollow == true) {
                    targetWorldSpace.x = mousePos.x;
                    obj.position = new Vector3(targetWorldSpace.x,
                        obj.position.y);
                } else {
                    targetWorldSpace.x = mousePos.x + Offset.x;
                    obj.position = new Vector3(targetWorldSpace.x,
                        obj.position.y);
                }
            }
            // Position updates once per fixed (physics) step.
            yield return new WaitForFixedUpdate();
         }
    }
}
