/*
 * Types of the tween components: how a tween repeats, the curve it follows (its name picks the
 * TweenAnimationData_<name> asset) and the finish callback.
 */

/// <summary>
/// 循环类型
/// </summary>
public enum TweenLoopType
{
    Once,
    Loop,
    PingPong
}

/// <summary>
/// 曲线类型
/// </summary>
public enum TweenType
{
    Line,
    EasyIn,
    EasyInOut
}

/// <summary>
/// 补间动画完成回调
/// </summary>
public delegate void TweenCallbackDelegate();
