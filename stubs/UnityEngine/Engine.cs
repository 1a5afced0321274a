// Stand-in for the Unity engine's scene runtime (engine not available here): the scene's objects,
// lifecycle messages, the frame loop, coroutine scheduling and the destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene roots, live behaviours, coroutines and pending destroys in static lists.
    /// Frame runs one frame in this order: Start for behaviours that are on but not yet started, a
    /// one-time OnApplicationFocus(true), as many FixedUpdate steps as the accumulated time allows,
    /// Update, normal coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then delayed and
    /// queued destroys. Lifecycle methods are found by name and argument count through reflection
    /// and cached per type. An exception from one is logged and the frame goes on.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(float at, Object obj)> delayed = new List<(float, Object)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool focusSent;
        static float fixedAcc;
        static int stamp;
        const int Fixed = 0, Normal = 1, End = 2;

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name, argc), out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
                return methods[(type, name, argc)] = m;
            }
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // The unwrapped exception is logged as LogType.Error, whereas Unity reports an
            // exception thrown from a script callback as LogType.Exception.
            Debug.LogError(e);
        }

        // Sends a lifecycle message; an exception is logged and the game goes on.
        internal static void Call(Behaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, args.Length == 0 ? null : args) is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { LogException(e); }
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is Behaviour b) b.Refresh();
            foreach (var ch in g.transform.children.ToArray()) RefreshTree(ch.gameObject);
        }

        // Scene objects in hierarchy order (prefab templates are not in the scene).
        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.destroyed || activeOnly && !t.gameObject.activeSelf) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static string PathOf(Transform t) => t.m_parent is null ? t.name : PathOf(t.m_parent) + "/" + t.name;

        // "a/b/c": the first active object named c under b under a ("/a/b/c": a is a root); "c": any active c.
        internal static GameObject FindPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool fromRoot = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var g in SceneObjects(true))
            {
                var t = g.transform; int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.m_parent; i--; }
                if (i < 0 && (!fromRoot || t == null)) return g;
            }
            return null;
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                void Collect(GameObject x) { all.Add(x); foreach (var c in x.transform.children) Collect(c.gameObject); }
                Collect(g);
                foreach (var x in all)
                    foreach (var c in x.components.ToArray())
                        if (c is Behaviour b && b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
                foreach (var x in all) foreach (var c in x.components.ToArray()) Kill(c);
                var t = g.transform;
                (t.m_parent is not null ? t.m_parent.children : roots).Remove(t);
                foreach (var x in all) x.destroyed = true;
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is Behaviour b && b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
                Kill(c);
                c.m_go.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b is MonoBehaviour m) m.StopRoutines();
                if (b.awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); c.done = true; break; }
                if (c.done) break;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y; c.frame = Time.frameCount; c.stamp = stamp;
                if (y is WaitForSeconds w) c.resumeAt = Time.timeD + w.seconds - 1e-5;
                return;
            }
        }

        static bool Ready(Coroutine c, int phase)
        {
            if (Object.IsNull(c.owner)) { c.done = true; return false; }
            if (c.wait is WaitForEndOfFrame) return phase == End;
            if (c.wait is WaitForFixedUpdate) return phase == Fixed && c.frame <= Time.frameCount;
            if (phase != Normal || c.frame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.timeD >= c.resumeAt;
                case Coroutine o: return o.done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(int phase)
        {
            int st = ++stamp;
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.stamp < st && Ready(c, phase)) Advance(c);
            coroutines.RemoveAll(c => c.done);
        }

        static void Send(string message, bool needStarted = true)
        {
            foreach (var b in behaviours.ToArray())
                if (b.isOn && (b.started || !needStarted) && !b.destroyed) Call(b, message);
        }

        // One frame in Unity's order.
        internal static void Frame()
        {
            foreach (var b in behaviours.ToArray())
                if (b.isOn && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            if (!focusSent)
            {
                focusSent = true;
                foreach (var b in behaviours.ToArray()) if (b.isOn) Call(b, "OnApplicationFocus", true);
            }
            fixedAcc += Time.deltaTime;
            // This catch-up loop has no limit, so one long deltaTime runs every owed FixedUpdate
            // step, whereas Unity bounds the time a frame can add with Time.maximumDeltaTime.
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Send("FixedUpdate");
                RunCoroutines(Fixed);
                Time.inFixed = false;
            }
            Send("Update");
            RunCoroutines(Normal);
            Send("LateUpdate");
            GUI.BeginPass();
            Send("OnGUI");
            GUI.EndPass();
            RunCoroutines(End);
            ScreenCapture.EndFrame();
            foreach (var d in delayed.ToArray()) if (d.at <= Time.time + 1e-5f) { delayed.Remove(d); destroyQueue.Add(d.obj); }
            while (destroyQueue.Count > 0)
            {
                var q = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
            Input.EndFrame();
            Time.EndFrame();
        }

        internal static void Quit()
        {
            foreach (var b in behaviours.ToArray()) if (b.isOn) Call(b, "OnApplicationQuit");
            Application.RaiseQuitting();
        }

        internal static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r.gameObject);
            roots.Clear(); behaviours.Clear();
            destroyQueue.Clear(); delayed.Clear(); coroutines.Clear();
            focusSent = false; fixedAcc = 0;
            Time.Reset(); Input.EndFrame(); GUI.Reset(); Resources.Reset();
        }
    }
}
