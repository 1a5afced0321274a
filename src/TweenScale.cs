/*
 * Grows or shrinks a GameObject's local scale linearly between two vectors as progress advances.
 * The Begin overloads default the start to the current local scale, the curve to Line and the play
 * mode to Once. They reuse or add one TweenScale and pass everything to Do, which sets the start
 * scale before Go so the first frame is already correct.
 */
using UnityEngine;

/// <summary>
/// Tween the object's local scale.
/// </summary>
public class TweenScale : BaseTween
{
    private Transform mTran;

    public Vector3 FromScale;
    public Vector3 ToScale;

    public static void Begin(GameObject go, Vector3 to, float time)
    {
        Begin(go, go.transform.localScale, to, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type)
    {
        Begin(go, from, to, time, type, TweenLoopType.Once, null, false);
    }

    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType = TweenLoopType.Once, TweenCallbackDelegate finishCallBack = null,bool ignoreTimeScale = false)
    {
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenScale>();
        }
        comp.Do(from, to, time, type, loopType, finishCallBack,ignoreTimeScale);
    }

    public static void Stop(GameObject go)
    {
        if (null == go) return;
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp != null)
        {
            comp.Stop();
        }
    }

    public static void QuickPlayAllAnim(GameObject go)
    {
        if (null == go) return;
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp != null && comp.enabled)
        {
            comp.JumpToEnd();
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;

        FromScale = from;
        ToScale = to;
        TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;

        InitTweenType(type);

        // UpdateProgress writes through this cached transform, so it must be set before the first
        // update.
        mTran = transform;

        mTran.localScale = FromScale;

        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // The difference is recomputed on each call, so changes to the public FromScale or ToScale
        // take effect mid-tween; from (1,1,1) to (2,2,2) at progress 0.5 gives (1.5,1.5,1.5).
        mTran.localScale = FromScale + (ToScale - FromScale) * progress;
    }
}
