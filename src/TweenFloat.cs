/*
 * Drives a float from one value to another over time by reporting each interpolated value to a
 * callback instead of changing any component. The static Begin overloads reuse or add a single
 * TweenFloat on the GameObject and pass everything to Do, which stores the endpoints, sends the
 * start value once and then hands over to the base class through Go.
 */
using UnityEngine;

public class TweenFloat : BaseTween
{
    public float FromFloat;
    public float ToFloat;

    public delegate void SetFloatCallBackDelegate(float value);

    private SetFloatCallBackDelegate UpdateFloatCallBack;

    private float FloatDis;

    public static void Begin(GameObject go, float from, float to, float time, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack = null)
    {
        Begin(go, from, to, time, TweenType.Line.ToString(), TweenLoopType.Once, updateFloatCallBack, finishCallBack);
    }
    public static void Begin(GameObject go, float from, float to, float time, string type, TweenLoopType loopType, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        TweenFloat comp = go.GetComponent<TweenFloat>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenFloat>();
        }
        comp.Do(from, to, time, type, loopType, updateFloatCallBack, finishCallBack, ignoreTimeScale);
    }

    public static void Stop(GameObject go)
    {
        TweenFloat comp = go.GetComponent<TweenFloat>();
        if (comp != null)
        {
            comp.Stop();
        }
    }

    public void Do(float from, float to, float time, string type, TweenLoopType loopType, SetFloatCallBackDelegate updateFloatCallBack, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;

        FromFloat = from;
        ToFloat = to;
        // The span is cached so each update is one multiply-add; from 10 to 30 gives a span of 20.
        FloatDis = to - from;
        TweenTime = time;
        mLoopType = loopType;
        UpdateFloatCallBack = updateFloatCallBack;
        this.FinishCallBack = finishCallBack;

        InitTweenType(type);

        // The callback receives the from value before Go runs.
        UpdateProgress(0);
        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // With from 10 and span 20, progress 0.25 yields 10 + 20 × 0.25 = 15.
        float tempNum = FromFloat + FloatDis * progress;
        if (UpdateFloatCallBack != null)
        {
            UpdateFloatCallBack(tempNum);
        }
    }
}
