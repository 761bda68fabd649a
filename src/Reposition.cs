/*
 * Moves the object in a straight line toward a target at a set speed, one step per Update, in
 * world or local space. repositionNow records endpoints, mode and callbacks and raises isMoveNow;
 * Update then advances an unarced position, optionally lifts it by a curve, writes it to the
 * transform and reports progress. Arrival or overshoot ends the move and fires the finish
 * callback; clean stops it silently.
 */
using UnityEngine;
using Toolkit;

#region Reposition
/// <summary>
/// Update also runs in the editor, so a move started there plays without entering Play mode.
/// </summary>
[ExecuteInEditMode]
public class Reposition : MonoBehaviour
{

    public float speed = 1f;              // 设定速度的大小

    // 起点 
    public Vector3 mFromPos = Vector3.zero, mToPos = Vector3.zero;
    private CallbackWithParam finishRepositionCallback;
    private CallbackWithParam onMoveCallback;
    public bool isMoveNow;
    private bool isInit = true;
    private bool isWorldMode;
    private Vector3 mDistance = Vector3.zero, offset = Vector3.zero;
    private float arriveDis = 0.05f;
    private AnimationCurve curve = null;
    private float totalDelta = 0;

    private Vector3 tmpNewpos = Vector3.zero, newpos = Vector3.zero;
    private float oldDis = 0f;

    private void Update()
    {
        if (!isMoveNow)
            return;
        float dt = Time.deltaTime * speed * 1f;
        Vector3 d = mDistance.normalized * dt;
        offset += d;
        tmpNewpos += d;
        // Stops when within arriveDis or when the distance grew since last frame, meaning the step
        // overshot: from 0 to 1 in steps of 0.3, distances are 0.7, 0.4, 0.1, then 0.2 > 0.1
        // stops. The transform keeps the previous frame's position, and a zero-length move stops
        // on its first frame.
        float dis = Vector3.Distance(tmpNewpos, mToPos);
        if (dis < arriveDis || dis > oldDis)
        {
            isMoveNow = false;
            isInit = true;
            if (finishRepositionCallback != null)
            {
                finishRepositionCallback(null);
            }
            return; 
        }
        newpos = tmpNewpos;

        if (curve != null)
        {
            // The curve is sampled by elapsed seconds clamped to 1, so it spans only the first
            // second of the trip whatever its length; local mode scales the curve value by 400.
            totalDelta += Time.deltaTime;
            totalDelta = totalDelta > 1f ? 1f : totalDelta;
            if (isWorldMode)
            {
                newpos.z += curve.Evaluate(totalDelta);//抛物线向量的幅度
            }
            else
            {
                newpos.y += curve.Evaluate(totalDelta) * 400f;
            }
        }

        if (isWorldMode)
        {
            transform.position = newpos;
        }
        else
        {
            transform.localPosition = newpos;
        }

        if (onMoveCallback != null)
        {
            onMoveCallback((object)totalDelta);
        }
        oldDis = dis;
    }

    public void repositionNow(Vector3 toPos, float speed, float arriveDis, CallbackWithParam onMoveCallback, CallbackWithParam finishCallback, bool isWold, AnimationCurve curve = null)
    {
        this.speed = speed;
        this.arriveDis = arriveDis;
        this.curve = curve;
        Vector3 fromPos = Vector3.zero;
        if (isWold)
        {
            fromPos = transform.position;
        }
        else
        {
            fromPos = transform.localPosition;
        }
        this.totalDelta = 0;
        repositionNow(fromPos, toPos, speed, arriveDis, onMoveCallback, finishCallback, isWold, curve);
    }
    public void repositionNow(Vector3 fromPos, Vector3 toPos, float speed, float arriveDis, CallbackWithParam onMoveCallback, CallbackWithParam callback, bool isWold, AnimationCurve curve = null)
    {
        this.speed = speed;
        this.arriveDis = arriveDis;
        this.curve = curve;
        isWorldMode = isWold;
        this.finishRepositionCallback = callback;
        this.onMoveCallback = onMoveCallback;

        // The transform is placed at the full start point, but the dropped axis (y in world, z in
        // local) is zeroed for the path, so the first moving frame sets that axis to 0.
        if (isWold)
        {
            transform.position = fromPos;
            fromPos.y = 0f;
            toPos.y = 0f;
        }
        else
        {
            transform.localPosition = fromPos;
            fromPos.z = 0f;
            toPos.z = 0f;
        }
        //设定起点
        mFromPos = fromPos;
        //设定终点
        mToPos = toPos;

        mDistance = mToPos - mFromPos;
        tmpNewpos = mFromPos;
        offset = Vector3.zero;
        oldDis = Vector3.Distance(mToPos, mFromPos);
        totalDelta = 0;
        //方块从A点开始运动了
        isMoveNow = true;
    }

    public void clean()
    {
        isMoveNow = false;
        this.finishRepositionCallback = null;
        this.onMoveCallback = null;
    }
}
#endregion
