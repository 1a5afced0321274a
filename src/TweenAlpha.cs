using UnityEngine;

/// <summary>
/// 补间动作透明度
/// </summary>
public class TweenAlpha : BaseTween
{
    #region 字段
    /// <summary>
    /// 起始透明度
    /// </summary>
    public float FromAlphaValue;

    /// <summary>
    /// 结束透明度
    /// </summary>
    public float ToAlphaValue;

    /// <summary>
    /// 本组件的CanvasGroup组件
    /// </summary>
    private CanvasGroup _mWidght;

    /// <summary>
    /// 透明度差值
    /// </summary>
    private float _moffset;
    #endregion

    #region 方法
    /// <summary>
    /// 按 alpha 值移动 tween
    /// </summary>
    /// <param name="go"></param>
    /// <param name="toA"></param>
    /// <param name="time"></param>
    public static void Begin(GameObject go, float toA, float time)
    {
        Begin(go, 1, toA, time, TweenType.Line.ToString());
    }

    public static void Begin(GameObject go, float toA, float time, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, 1, toA, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, float fromA, float toA, float time, string type)
    {
        Begin(go, fromA, toA, time, type, TweenLoopType.Once, null);
    }

    public static void Begin(GameObject go, float fromA, float toA, float time, TweenType type, TweenCallbackDelegate finishCallBack)
    {
        Begin(go, fromA, toA, time, type.ToString(), TweenLoopType.Once, finishCallBack);
    }

    public static void Begin(GameObject go, float fromA, float toA, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();

        if (tween == null)
        {
            tween = go.AddComponent<TweenAlpha>();
        }
        tween.Do(fromA, toA, time, type, loopType, finishCallBack, ignoreTimeScale);
    }

    /// <summary>
    /// 结束运动
    /// </summary>
    /// <param name="go"></param>
    public static void Stop(GameObject go)
    {
        if (null == go)
        {
            return;
        }

        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween != null)
        {
            tween.Stop();
        }
    }

    /// <summary>
    /// Dos the specified fromA, toA, time, type, loopType and finishCallBack.
    /// </summary>
    /// <param name="fromA">From a.</param>
    /// <param name="toA">To a.</param>
    /// <param name="time">Time.</param>
    /// <param name="type">Type.</param>
    /// <param name="loopType">Loop type.</param>
    /// <param name="finishCallBack">Finish call back.</param>
    public void Do(float fromA, float toA, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        FromAlphaValue = fromA;
        ToAlphaValue = toA;
        _moffset = ToAlphaValue - FromAlphaValue;
        TweenTime = time;
        mLoopType = loopType;
        FinishCallBack = finishCallBack;
        InitTweenType(type);
        _mWidght = this.gameObject.GetComponent<CanvasGroup>();
        if(_mWidght == null)
        {
            _mWidght = this.gameObject.AddComponent<CanvasGroup>();
        }
        _mWidght.alpha = fromA;
        Go();
    }

    /// <summary>
    /// 更新Progress.
    /// </summary>
    /// <param name="progress">Progress.</param>
    protected override void UpdateProgress(float progress)
    {
        _mWidght.alpha = FromAlphaValue + _moffset * progress;
    }
    #endregion
}
