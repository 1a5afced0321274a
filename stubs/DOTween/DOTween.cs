// Stand-in for DOTween's DG.Tweening (the tween library is not available here): sequences and the
// Transform/CanvasGroup shortcuts, advanced every frame by Time.deltaTime from a hidden updater object.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only three eases exist in this stub, while DOTween's Ease enum has many more, such as
    /// InOutSine or OutBack.
    /// </summary>
    public enum Ease { Linear, OutQuad, InCirc }

    public abstract class Tween
    {
        internal float duration, prev = -1;
        double elapsed;
        internal int loops = 1, loop;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal bool killed, nested, started;

        internal float Full => duration * Math.Max(loops, 1);
        internal bool Dead => target is not null && target == null;
        internal virtual void Startup() { }
        internal abstract void Apply(float from, float to);
        internal virtual void Rewind() { prev = -1; loop = 0; }

        // Renders the state at time t of the whole timeline (all loops); true once the last loop is done.
        internal bool Render(float t)
        {
            if (!started) { started = true; Startup(); }
            int n = loops < 0 && !nested && duration > 0 ? int.MaxValue : Math.Max(loops, 1);
            while (true)
            {
                float local = t - loop * duration;
                if (local < duration || loop >= n - 1 || duration <= 0)
                {
                    float to = Math.Min(local, duration);
                    if (to > prev || prev < 0) Apply(prev, to);
                    prev = to;
                    return loop >= n - 1 && local >= duration;
                }
                Apply(prev, duration);
                if (killed) return false;
                int next = loop + 1; Rewind(); loop = next;
            }
        }

        internal void Update(float dt)
        {
            if (Dead) { Kill(); return; }
            elapsed += dt;
            if (Render((float)elapsed) && !killed) Finish();
        }

        void Finish()
        {
            killed = true;
            DOTween.tweens.Remove(this);
            onComplete?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (killed || nested) return;
            if (!complete) { killed = true; DOTween.tweens.Remove(this); return; }
            if (!Dead) Render(loops < 0 ? (loop + 1) * duration : Full);
            Finish();
        }
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> set;
        internal Tweener(UnityEngine.Object target, float d, Action startup, Action<float> set)
        { this.target = target; duration = d; this.startup = startup; this.set = set; }

        internal override void Startup() { if (!Dead) startup(); }
        internal override void Apply(float from, float to)
        {
            if (Dead) return;
            float p = duration > 0 ? Math.Clamp(to / duration, 0f, 1f) : 1f;
            set(ease == Ease.Linear ? p : ease == Ease.InCirc ? 1f - (float)Math.Sqrt(1 - p * p) : p * (2 - p));
        }
        internal override void Rewind() { base.Rewind(); if (started) Apply(-1, 0); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t, TweenCallback cb)> items = new List<(float, Tween, TweenCallback)>();

        internal Sequence() { ease = Ease.Linear; }

        Sequence Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null) { DOTween.tweens.Remove(t); t.nested = true; }
            duration = Math.Max(duration, at + (t?.Full ?? 0));
            int i = items.Count;
            while (i > 0 && items[i - 1].at > at) i--;
            items.Insert(i, (at, t, cb));
            return this;
        }
        public Sequence Append(Tween t) => Add(duration, t, null);
        public Sequence AppendCallback(TweenCallback callback) => Add(duration, null, callback);
        public Sequence InsertCallback(float atPosition, TweenCallback callback) => Add(atPosition, null, callback);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        /// <summary>
        /// DOTween eases a whole sequence's timeline, but this stub ignores a Sequence's ease:
        /// child tweens and callbacks get the raw time.
        /// </summary>
        internal override void Apply(float from, float to)
        {
            foreach (var (at, t, cb) in items.ToArray())
            {
                if (killed) return;
                if (cb != null) { if (from < at && at <= to) cb(); }
                else if (to >= at && from < at + t.Full) t.Render(Math.Min(to - at, t.Full));
            }
        }
        internal override void Rewind()
        {
            base.Rewind();
            for (int i = items.Count - 1; i >= 0; i--) items[i].t?.Rewind();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;

        internal static T Add<T>(T t) where T : Tween
        {
            if (updater is null || updater == null)
            {
                if (updater is not null) tweens.Clear(); // the engine was reset: old tweens are gone with it
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.nested) continue;
                try { t.Update(dt); }
                catch (Exception e) { Debug.LogError(e.ToString()); }
            }
        }

        public static Sequence Sequence() => Add(new Sequence());
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);

        static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d)
        {
            Vector3 from = default;
            return DOTween.Add(new Tweener(target, d, () => from = get(), p => set(Lerp(from, end, p))));
        }

        static Tweener To(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float d)
        {
            float from = 0;
            return DOTween.Add(new Tweener(target, d, () => from = get(), p => set(from + (end - from) * p)));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.position.x, v => { var p = t.position; t.position = new Vector3(v, p.y, p.z); }, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition.x, v => { var p = t.localPosition; t.localPosition = new Vector3(v, p.y, p.z); }, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition.y, v => { var p = t.localPosition; t.localPosition = new Vector3(p.x, v, p.z); }, endValue, duration);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            To(g, () => g.alpha, v => g.alpha = v, endValue, duration);
    }
}

namespace DG.Tweening.Core
{
    // The hidden updater: created on first use, kept across scene loads, advances every live tween each frame.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Only the namespace is imported by the scripts; no path tween is used.
    public class Path { }
}
