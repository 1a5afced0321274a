// Stand-in for the Unity player (engine not available here): runs frames of 1/30 s of game time,
// paced to the clock unless UNITY_UNPACED=1, and takes typed commands: screen, click <path>,
// type <path> <text>, key <KeyCode>, drag <from> <to> (over ten frames), wait <seconds>, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        internal static volatile bool quit;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double next;
        static bool Unpaced => Environment.GetEnvironmentVariable("UNITY_UNPACED") == "1";

        // Reads commands (on a background reader) while frames run; EOF or `quit` ends it, and then
        // the process unless exitProcess is false.
        public static void Run(TextReader input, TextWriter output) => Run(input, output, true);
        public static void Run(TextReader input, TextWriter output, bool exitProcess)
        {
            var q = new BlockingCollection<string>();
            new Thread(() =>
            {
                try { string l; while ((l = input.ReadLine()) != null) q.Add(l); } catch (Exception) { }
                q.CompleteAdding();
            }) { IsBackground = true, Name = "player input" }.Start();
            quit = false;
            next = clock.Elapsed.TotalSeconds;
            Step();
            while (!quit)
            {
                string line;
                if (Unpaced) { if (!q.TryTake(out line, Timeout.Infinite)) break; }
                else if (!q.TryTake(out line, (int)Math.Max(0, (next - clock.Elapsed.TotalSeconds) * 1000)))
                {
                    if (q.IsCompleted) break;
                    Frame();
                    continue;
                }
                var r = Execute(line);
                if (r.Length > 0) output.Write(r.EndsWith("\n") ? r : r + "\n");
                output.Flush();
            }
            Engine.Quit();
            output.Flush();
            if (exitProcess) { Console.Out.Flush(); Environment.Exit(0); }
        }

        public static string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line[0] == '#') return "";
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "screen": return Screen();
                case "click": return Click(arg);
                case "type": return TypeText(arg);
                case "drag": return Drag(arg);
                case "key":
                    if (!Enum.TryParse(arg, true, out KeyCode k)) return "unknown key: " + arg;
                    Input.down.Add(k); Frame(); return "";
                case "wait":
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s)) return "wait needs seconds: " + arg;
                    Wait(s); return "";
                case "quit": quit = true; return "";
                default: return "unknown command: " + cmd;
            }
        }

        public static void Step() => Engine.Frame();
        static void Frame()
        {
            if (!Unpaced)
            {
                double now = clock.Elapsed.TotalSeconds;
                if (next > now) Thread.Sleep(TimeSpan.FromSeconds(next - now));
                next = Math.Max(next, now - 0.25) + Time.Step;
            }
            Step();
        }
        public static void Wait(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / Time.Step - 1e-3);
            for (int i = 0; i < n && !quit; i++) Frame();
        }
        public static void Reset() { Engine.Reset(); quit = false; }

        // A path from a root object ("Canvas/uilayer_1/MainPanel"), else the first active object
        // whose path ends with it.
        internal static GameObject Resolve(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var parts = path.Split('/');
            GameObject inactive = null;
            foreach (var r in Engine.roots.ToArray())
            {
                if (r.name != parts[0]) continue;
                var t = parts.Length == 1 ? r : r.Find(string.Join("/", parts.Skip(1)));
                if (t is null) continue;
                if (t.gameObject.activeInHierarchy) return t.gameObject;
                inactive ??= t.gameObject;
            }
            return Engine.FindPath(path) ?? inactive;
        }

        static void Safe(Action a) { try { a(); } catch (Exception e) { Engine.LogException(e); } }
        static string Q(string s) => "\"" + (s ?? "").Replace("\n", "\\n").Replace("\r", "") + "\"";
        static T[] Handlers<T>(GameObject g) => g.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();

        /// <summary>
        /// Unlike Unity's EventSystem, no raycast picks the target: the named object and its
        /// ancestors are searched directly, so UI lying over the object does not block the click,
        /// and a Button's onClick is invoked without any pointer down or up events.
        /// </summary>
        static string Click(string path)
        {
            var go = Resolve(path);
            if (go is not null && go.activeInHierarchy)
                for (var t = go.transform; t is not null; t = t.m_parent)
                {
                    var b = t.GetComponent<Button>();
                    if (b is not null && b.enabled)
                    {
                        if (!b.IsInteractable()) return "not interactable: " + path;
                        Safe(() => b.onClick.Invoke());
                        Frame();
                        return "";
                    }
                    var hs = Handlers<IPointerClickHandler>(t.gameObject);
                    if (hs.Length == 0) continue;
                    var ev = new PointerEventData(EventSystem.current) { pointerEnter = go, position = go.transform.position };
                    Input.mousePosition = go.transform.position;
                    foreach (var h in hs) Safe(() => h.OnPointerClick(ev));
                    Frame();
                    return "";
                }
            GUI.click = path;
            Frame();
            if (GUI.clicked) return "";
            return go is null ? "not found: " + path : !go.activeInHierarchy ? "not active: " + path : "nothing to click: " + path;
        }

        static string TypeText(string arg)
        {
            var toks = arg.Split(' ');
            for (int i = toks.Length; i >= 1; i--)
            {
                var go = Resolve(string.Join(" ", toks.Take(i)));
                var f = go?.GetComponent<InputField>();
                if (f is null) continue;
                if (!go.activeInHierarchy || !f.enabled || !f.interactable) return "not active: " + string.Join(" ", toks.Take(i));
                string text = string.Join(" ", toks.Skip(i));
                Safe(() => f.text = text);
                Safe(() => f.onEndEdit.Invoke(f.text));
                Frame();
                return "";
            }
            return "no input field: " + arg;
        }

        // A drag moves the pointer from the first object to the second over DragFrames frames, one
        // OnDrag a frame, as a finger's drag arrives.
        const int DragFrames = 10;
        /// <summary>
        /// No raycast or drag threshold applies here: OnBeginDrag fires at once on the nearest
        /// ancestor that has any of the three drag interfaces, and nothing like Unity's OnDrop is
        /// sent to the target object when the drag ends.
        /// </summary>
        static string Drag(string arg)
        {
            var toks = arg.Split(' ');
            for (int i = 1; i < toks.Length; i++)
            {
                GameObject from = Resolve(string.Join(" ", toks.Take(i))), to = Resolve(string.Join(" ", toks.Skip(i)));
                if (from is null || to is null) continue;
                if (!from.activeInHierarchy) return "not active: " + string.Join(" ", toks.Take(i));
                GameObject h = null;
                for (var t = from.transform; t is not null && h is null; t = t.m_parent)
                    if (t.GetComponents<IBeginDragHandler>().Length + t.GetComponents<IDragHandler>().Length + t.GetComponents<IEndDragHandler>().Length > 0) h = t.gameObject;
                if (h is null) return "nothing to drag: " + string.Join(" ", toks.Take(i));
                Vector3 a = from.transform.position, b = to.transform.position;
                var ev = new PointerEventData(EventSystem.current) { pointerEnter = to, position = a };
                Input.mousePosition = a;
                foreach (var x in Handlers<IBeginDragHandler>(h)) Safe(() => x.OnBeginDrag(ev));
                ev.delta = (b - a) / DragFrames;
                for (int k = 1; k <= DragFrames; k++)
                {
                    ev.position = Input.mousePosition = a + (b - a) * k / DragFrames;
                    foreach (var x in Handlers<IDragHandler>(h)) Safe(() => x.OnDrag(ev));
                    Frame();
                }
                foreach (var x in Handlers<IEndDragHandler>(h)) Safe(() => x.OnEndDrag(ev));
                Frame();
                return "";
            }
            return "drag needs two object paths: " + arg;
        }

        // Each active object as an indented line with its Text, InputField, Slider, Image/RawImage and
        // Button, then the IMGUI labels and buttons of the last OnGUI pass.
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var r in Engine.roots.ToArray()) Print(r, 0, sb);
            foreach (var l in GUI.last) sb.Append(l).Append('\n');
            return sb.ToString();
        }
        static void Print(Transform t, int depth, StringBuilder sb)
        {
            var g = t.gameObject;
            if (!g.activeSelf || g.destroyed) return;
            sb.Append(' ', depth * 2).Append(g.name);
            foreach (var c in g.components)
            {
                if (c is Behaviour b && !b.enabled) continue;
                switch (c)
                {
                    case Text x: sb.Append(' ').Append(Q(x.text)); break;
                    case InputField x: sb.Append(" [input ").Append(Q(x.text)).Append(']'); break;
                    case Slider x: sb.Append(" slider=").Append(x.value.ToString("0.00", CultureInfo.InvariantCulture)); break;
                    case Image x: if (x.sprite != null) sb.Append(" sprite=").Append(x.sprite.name); break;
                    case RawImage x: if (x.texture != null) sb.Append(" sprite=").Append(x.texture.name); break;
                    case Button _: sb.Append(" [button]"); break;
                }
            }
            sb.Append('\n');
            foreach (var ch in t.children.ToArray()) Print(ch, depth + 1, sb);
        }
    }
}
