/*
 * Base for frame-driven tweens. A subclass sets `TweenTime`, `mLoopType` and `FinishCallBack`,
 * calls `InitTweenType` to pick a curve asset, then calls `Go`. Each tick, `ProgressValue` moves
 * by scaled fixed time in `FixedUpdate` or by unscaled time in `Update`, depending on
 * `ignoreTimeScale`. It is clamped to 0..`TweenTime`, normalised, mapped through the curve and
 * handed to the subclass's `UpdateProgress`. Curve assets are cached in a static dictionary shared
 * by every tween.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 补间动画基类
/// </summary>
public abstract class BaseTween : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// 类型动画数据 在子类中不需要处理
    /// </summary>
    private TweenAnimationCuveData mTweenData;

    /// <summary>
    /// 动画播放进度
    /// </summary>
    protected float TweenTime;

    /// <summary>
    /// The m loop type.
    /// </summary>
    protected TweenLoopType mLoopType;

    /// <summary>
    /// 动画完成回调
    /// </summary>
    protected TweenCallbackDelegate FinishCallBack;

    /// <summary>
    /// 完成
    /// </summary>
    private float FixedTime;

    /// <summary>
    /// 正方向
    /// </summary>
    protected bool IsAdd = true;

    /// <summary>
    /// 是否在播动画
    /// </summary>
    protected bool IsRun = false;

    /// <summary>
    /// The progress value.
    /// </summary>
    protected float ProgressValue;

    /// <summary>
    /// 是否忽略TimeScale
    /// </summary>
    protected bool ignoreTimeScale;
    #endregion

    #region 方法
    protected abstract void UpdateProgress(float progress);
    private static Dictionary<string, TweenAnimationCuveData> TweenAnimDataDic = new Dictionary<string, TweenAnimationCuveData>();

    /// <summary>
    /// 初始化动画类型文件
    /// </summary>
    /// <param name="animationDataName">Animation data name.</param>
    protected void InitTweenType(string animationDataName)
    {
        // For example, "Line" loads "TweenAnimationData/TweenAnimationData_Line" from Resources.
        string dataName = "TweenAnimationData_" + animationDataName;
        if(mTweenData != null && mTweenData.name == dataName)
        {
            return;
        }
        if(!TweenAnimDataDic.TryGetValue(dataName,out mTweenData))
        {
            mTweenData = Resources.Load("TweenAnimationData/" + dataName) as TweenAnimationCuveData;
            // The load result is cached even when it is null, so a missing asset is not looked up
            // again.
            TweenAnimDataDic[dataName] = mTweenData;
        }
    }

    /// <summary>
    /// 是否正在播放补间动画
    /// </summary>
    /// <returns><c>true</c> if this instance is playing the specified go; otherwise, <c>false</c>.</returns>
    /// <param name="go">Go.</param>
    public static bool IsPlaying(GameObject go)
    {
        // `GetComponent<BaseTween>` returns the first tween subclass on the object, whatever its
        // kind.
        BaseTween tween = go.GetComponent<BaseTween>();
        if (tween != null && tween.IsRun)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 开始设置 设置起始位置
    /// </summary>
    protected void Go()
    {
        IsRun = true;
        IsAdd = true;
        // Enabling the component is what lets `Update` and `FixedUpdate` run again after `Stop`
        // disabled it.
        this.enabled = true;
        ProgressValue = 0;
    }

    /// <summary>
    /// 跳到结束
    /// </summary>
    protected void JumpToEnd()
    {
        // Passes a raw 1 without going through the curve, then stops and fires the callback.
        UpdateProgress(1);
        CallBackFinish();
    }

    /// <summary>
    /// 强制停止
    /// </summary>
    protected void Stop()
    {
        IsRun = false;
        // Disabling triggers `OnDisable`, which calls `Stop` again. This is harmless because
        // `Stop` only resets state.
        this.enabled = false;
        this.ProgressValue = 0;
    }

    /// <summary>
    /// 正式更新处理逻辑区间
    /// </summary>
    void FixedUpdate()
    {
        if(!IsRun || ignoreTimeScale)
        {
            return;
        }

        float addtime = Time.fixedDeltaTime;
        if(IsAdd)
        {
            ProgressValue += addtime;
        }
        else
        {
            ProgressValue -= addtime;
        }

        ProgressValue = ProgressValue <= 0 ? 0 :ProgressValue;
        // The clamp makes progress land exactly on `TweenTime`. With 0.5 s and a 0.02 s step, the
        // 25th tick gives 0.5/0.5 = 1.
        ProgressValue = ProgressValue > TweenTime ? TweenTime : ProgressValue;

        float mProgress = ProgressValue / TweenTime;
        // A `TweenTime` of 0 gives 0/0, which is treated as the start. The end test below then
        // finishes a Once tween on its first tick.
        if (float.IsNaN(mProgress))
        {
            mProgress = 0;
        }
        UpdateProgress(mTweenData.GetValueByProgress(mProgress));
        if(ProgressValue >= TweenTime)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    ProgressValue = 0;
                    CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    ProgressValue = 0;
                    break;
                case TweenLoopType.PingPong:
                    // PingPong only flips direction at either end, so it never completes and never
                    // calls `FinishCallBack`.
                    IsAdd = !IsAdd;
                    break;
            }
            
        }
        else if(ProgressValue <= 0)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    ProgressValue = 0;
                    CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    ProgressValue = 1;
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
            }
        }
    }

    void Update()
    {
        // Mirrors `FixedUpdate`, but advances by unscaled frame time so the tween keeps moving
        // while `timeScale` is 0.
        if(!IsRun || !ignoreTimeScale)
        {
            return;
        }

        float addtime = Time.unscaledDeltaTime;
        if (IsAdd)
        {
            ProgressValue += addtime;
        }
        else
        {
            ProgressValue -= addtime;
        }

        ProgressValue = ProgressValue <= 0 ? 0 : ProgressValue;
        ProgressValue = ProgressValue > TweenTime ? TweenTime : ProgressValue;

        float mProgress = ProgressValue / TweenTime;
        if (float.IsNaN(mProgress))
        {
            mProgress = 0;
        }
        UpdateProgress(mTweenData.GetValueByProgress(mProgress));
        if (ProgressValue >= TweenTime)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    ProgressValue = 0;
                    CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    ProgressValue = 0;
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
            }
        }
        else if (ProgressValue <= 0)
        {
            switch (mLoopType)
            {
                case TweenLoopType.Once:
                    ProgressValue = 0;
                    CallBackFinish();
                    break;
                case TweenLoopType.Loop:
                    ProgressValue = 1;
                    break;
                case TweenLoopType.PingPong:
                    IsAdd = !IsAdd;
                    break;
            }
        }
    }

    /// <summary>
    /// 完成补间动画
    /// </summary>
    private void CallBackFinish()
    {
        // Stopping first and clearing the field before invoking lets the callback start a new
        // tween and set a new callback without it being wiped afterwards.
        Stop();
        if (FinishCallBack != null)
        {
            TweenCallbackDelegate tempFinishCallBack = FinishCallBack;
            FinishCallBack = null;
            tempFinishCallBack();
        }
    }

    void OnDisable()
    {
        // Deactivating the object halts the tween without firing `FinishCallBack`, and the
        // callback stays set.
        Stop();
    }
    #endregion
}
