/*
 * Turns a GameObject's local rotation between two orientations given as Euler angles. Both are
 * converted to quaternions once, and each progress update spherically interpolates between them.
 * The static Begin overloads default the start to the current local rotation, the curve to Line
 * and the play mode to Once. All of them reach the full overload, which reuses or adds one
 * TweenRotation and calls Do. Do applies progress 0 before Go so the start orientation shows at
 * once.
 */
using UnityEngine;

//旋转的Tween特效，只要旋转某个物体的角度

/// <summary>
/// Tween the object's rotation.
/// </summary>
public class TweenRotation : BaseTween
{
    public Quaternion FromRotator;
    public Quaternion ToRotator;

    private Transform mTran;

    public static void Begin(GameObject go, Vector3 to, float time)
    {
        Begin(go, go.transform.localRotation.eulerAngles, to, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack)
    {
        // The trailing false is ignoreTimeScale.
        Begin(go, go.transform.localRotation.eulerAngles, to, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack, false);
    }
    
    public static void Begin(GameObject go, Vector3 to, float time, string type, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.localRotation.eulerAngles, to, time, type, TweenLoopType.Once, finishCallBack, false);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type)
    {
        Begin(go, from, to, time, type, TweenLoopType.Once, null, false);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack,bool ignoreTimeScale = false)
    {
        TweenRotation comp = go.GetComponent<TweenRotation>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenRotation>();
        }
        comp.Do(from, to, time, type, loopType, finishCallBack,ignoreTimeScale);
    }

    public static void Stop(GameObject go)
    {
        if (null == go) return;

        TweenRotation comp = go.GetComponent<TweenRotation>();
        if (comp != null)
        {
            comp.Stop();
        }
    }

    public static void QuickPlayAllAnim(GameObject go)
    {
        if (null == go) return;

        TweenRotation comp = go.GetComponent<TweenRotation>();
        if (comp != null && comp.enabled)
        {
            comp.JumpToEnd();
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        // Only orientations are kept, not angle counts: a target of 360 degrees on one axis is the
        // same orientation as 0, so nothing visibly turns.
        this.FromRotator = Quaternion.Euler(from);
        this.ToRotator = Quaternion.Euler(to);
        TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;

        InitTweenType(type);

        // UpdateProgress writes through this cached transform, so it must be set before the first
        // update.
        mTran = transform;

        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // Slerp follows the shorter arc, so going from 0 to 270 degrees around Y turns 90 degrees
        // the other way.
        mTran.localRotation = Quaternion.Slerp(FromRotator, ToRotator, progress);
    }
}
