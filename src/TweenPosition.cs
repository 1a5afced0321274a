/*
 * Moves a GameObject's position between two points, in local or world space, by scaling a cached
 * direction vector by a progress value. The static Begin overloads fill in defaults (start point
 * from the current transform, curve name, single play), and all of them end in the full overload,
 * which reuses or adds one TweenPosition and calls Do. Do stores the setup and applies progress 0
 * so the object starts exactly at the from point. It then calls Go.
 */
using UnityEngine;
/// <summary>
/// Tween the object's local or world position.
/// </summary>
public class TweenPosition : BaseTween
{
    public Vector3 FromPosition;
    public Vector3 ToPosition;

    private Transform mTran;
    Vector3 Dir;

    private bool isLocal = true;

    public static void Begin(GameObject go,Vector3 to, float time)
    {
        // Passes the enum, so this lands on the TweenType overload: EasyIn curve, no callback,
        // local space.
        Begin(go, go.transform.localPosition, to, time, TweenType.EasyIn);
    }
    public static void Begin(GameObject go, Vector3 to, float time, TweenCallbackDelegate finishCallBack, bool isLocalPos)
    {
        // The start point is read in the same space the tween will write, so local and world
        // values are never mixed.
        Begin(go, isLocalPos ? go.transform.localPosition : go.transform.position, to, time, TweenType.EasyInOut.ToString(), TweenLoopType.Once, finishCallBack, isLocalPos);
    }
    
    public static void Begin(GameObject go, Vector3 to, float time, string type, TweenCallbackDelegate finishCallBack, bool isLocalPos)
    {
        Begin(go, isLocalPos ? go.transform.localPosition : go.transform.position, to, time, type, TweenLoopType.Once, finishCallBack, isLocalPos);
    }

    public static void Begin(GameObject go, Vector3 to, float time,TweenCallbackDelegate finishCallBack)
    {
        Begin(go, go.transform.localPosition, to, time, TweenType.Line.ToString(), TweenLoopType.Once, finishCallBack,true);
    }
    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, TweenType type)
    {
        Begin(go, from, to, time, type.ToString(), TweenLoopType.Once,null);
    }
    public static void Begin(GameObject go, Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool isLocalPos = true,bool ignoreTimeScale = false)
    {
        TweenPosition comp = go.GetComponent<TweenPosition>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenPosition>();
        }
        comp.Do(from, to, time, type, loopType, finishCallBack, isLocalPos,ignoreTimeScale);
    }

    public static void Stop(GameObject go)
    {
        if (null == go) return;
        TweenPosition comp = go.GetComponent<TweenPosition>();
        if (comp != null)
        {
            comp.Stop();
        }
    }
    public static void QuickPlayAllAnim(GameObject go)
    {
        if (null == go) return;
        TweenPosition comp = go.GetComponent<TweenPosition>();
        // A disabled or missing component is left untouched.
        if (comp != null && comp.enabled)
        {
            comp.JumpToEnd();
        }
    }

    public void Do(Vector3 from, Vector3 to, float time, string type, TweenLoopType loopType, TweenCallbackDelegate finishCallBack, bool isLocalPos = true,bool ignoreTimeScale = false)
    {
        this.ignoreTimeScale = ignoreTimeScale;
        this.isLocal = isLocalPos;
        this.FromPosition = from;
        this.ToPosition = to;
        // Example: from (0,0,0) to (10,0,0) gives Dir (10,0,0), so progress 0.5 places the object
        // at (5,0,0).
        this.Dir = ToPosition - FromPosition;
        TweenTime = time;
        mLoopType = loopType;
        this.FinishCallBack = finishCallBack;

        InitTweenType(type);

        // UpdateProgress writes through this cached transform, so Do must run before any update.
        mTran = transform;

        UpdateProgress(0);

        Go();
    }

    protected override void UpdateProgress(float progress)
    {
        // isLocal picks which property receives the value; the default in Begin is local.
        if (isLocal)
        {
            mTran.localPosition = FromPosition + Dir * progress;
        }
        else
        {
            mTran.position = FromPosition + Dir * progress;
        }
    }
}
