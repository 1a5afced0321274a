/*
 * Moves a GameObject's world position from a fixed start point toward another Transform, reading
 * the target's position on every update so that a moving target is followed. The Begin overloads
 * default the start to the current world position, reuse or add one TweenTransformPosition and
 * call Do, which applies progress 0 and then calls Go. If the mover or the target becomes null,
 * the update stops the tween and fires the finish callback.
 */
using UnityEngine;
/// <summary>
/// Tween the object's world position toward a target transform.
/// </summary>
public class TweenTransformPosition : BaseTween
{
    public Vector3 FromPosition;
    public Transform ToTransform;

    private Transform mTran;

    private bool isLocal = true;

    public static void Begin(GameObject go, Transform to, float time)
    {
        // Passes the enum, so this goes through the TweenType overload with EasyIn and no
        // callback.
        Begin(go, go.transform.position, to, time, TweenType.EasyIn);
    }

    public static void Begin(GameObject go, Transform to, float time, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.position, to, time, TweenType.EasyInOut.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, Transform to, float time, string type, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.position, to, time, type, TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, Vector3 from, Transform to, float time, TweenType type)
    {
        Begin(go, from, to, time, type.ToString(), TweenLoopType.Once, null);
    }

    public static void Begin(GameObject go, Vector3 from, Transform to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack)
    {
        TweenTransformPosition comp = go.GetComponent<TweenTransformPosition>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenTransformPosition>();
        }
        comp.Do(from, to, time, type, loopType, finishCallBack);
    }

    public static void Stop(GameObject go)
    {
        if (null == go) return;

        TweenTransformPosition comp = go.GetComponent<TweenTransformPosition>();
        if (comp != null)
        {
            comp.Stop();
        }
    }
    public static void QuickPlayAllAnim(GameObject go)
    {
        if (null == go) return;

        TweenTransformPosition comp = go.GetComponent<TweenTransformPosition>();
        if (comp != null && comp.enabled)
        {
            comp.JumpToEnd();
        }
    }

    public void Do(Vector3 from, Transform to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack)
    {
        FromPosition = from;
        ToTransform = to;
        TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;

        InitTweenType(type);

        mTran = transform;

        // With a null target, this first update already stops the tween and runs the callback.
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        if (mTran != null && ToTransform != null)
        {
            // Example: with a start of (0,0,0), a target at (4,0,0) and progress 0.5, the result
            // is (2,0,0); if the target moves to (8,0,0), the same progress gives (4,0,0).
            mTran.position = Vector3.Lerp(FromPosition, ToTransform.position, progress);
        }
        else
        {
            Stop();
            if (FinishCallBack != null)
            {
                // The callback is cleared before it is called, so a callback that starts a new
                // tween here keeps its new FinishCallBack, and this one cannot run twice.
                TweenCallbackDelegate tempFinishCallBack = FinishCallBack;
                FinishCallBack = null;
                tempFinishCallBack();
            }
        }
    }
}
