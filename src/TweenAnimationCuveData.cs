using UnityEngine;

/// <summary>
/// 补间动画数据
/// </summary>
public class TweenAnimationCuveData : ScriptableObject
{
    public AnimationCurve mAnimationCurve;

    /// <summary>
    /// 按时间进度获取数据
    /// </summary>
    /// <returns>The value by progress.</returns>
    /// <param name="timeProgress">Time progress.</param>
    public float GetValueByProgress(float timeProgress)
    {
        return mAnimationCurve.Evaluate(timeProgress);
    }
}
