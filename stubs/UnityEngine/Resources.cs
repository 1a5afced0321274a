// Stand-in for Unity's UnityEngine.Resources (engine not available here). Loads from the folder in
// UNITY_RESOURCES (default: the first src/Resources above the current or the program's folder):
// .prefab (our text format) as GameObject templates, .asset as ScriptableObjects, .png as
// Texture2D/Sprite, .wav as AudioClip, text files as TextAsset. Results are cached per path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static string root;
        static Dictionary<string, string> index;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Type> types = new Dictionary<(string, Type), Type>();
        static readonly string[] textExts = { ".txt", ".csv", ".json", ".bytes", ".lua" };

        internal static string Root
        {
            get
            {
                if (root != null) return root;
                var env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return root = Path.GetFullPath(env);
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return root = Path.Combine(d.FullName, "src", "Resources");
                return null;
            }
        }
        internal static void Reset() { cache.Clear(); root = null; index = null; }

        // Exact file name first, then a case-insensitive match (Unity's lookup ignores case).
        static string File_(string path, string ext)
        {
            var f = Path.Combine(Root, path + ext);
            if (File.Exists(f)) return f;
            if (index == null)
            {
                index = new Dictionary<string, string>();
                foreach (var x in Directory.EnumerateFiles(Root, "*", SearchOption.AllDirectories))
                    index[Path.GetRelativePath(Root, x).Replace('\\', '/').ToLowerInvariant()] = x;
            }
            return index.TryGetValue((path + ext).Replace('\\', '/').ToLowerInvariant(), out f) && File.Exists(f) ? f : null;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path) || Root == null) return null;
            type ??= typeof(Object);
            path = path.Replace('\\', '/').TrimStart('/');
            string f;
            if ((type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)) && (f = File_(path, ".prefab")) != null)
            {
                var g = Cached(f, "", () => LoadPrefab(f)) as GameObject;
                return typeof(Component).IsAssignableFrom(type) ? g?.GetComponent(type) : g;
            }
            if ((type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type)) && (f = File_(path, ".asset")) != null)
            {
                var so = Cached(f, "", () => LoadAsset(f));
                if (type.IsInstanceOfType(so)) return so;
            }
            // Any .png loads as a Sprite here, spanning the whole texture with a centre pivot and
            // cached apart from the texture; Unity gives a Sprite only for a texture imported as
            // one.
            if ((type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite)) && (f = File_(path, ".png")) != null)
            {
                var tex = (Texture2D)Cached(f, "", () => new Texture2D(File.ReadAllBytes(f), Path.GetFileNameWithoutExtension(f)));
                if (type != typeof(Sprite)) return tex;
                return Cached(f, "sprite", () => Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)));
            }
            if (type.IsAssignableFrom(typeof(AudioClip)) && (f = File_(path, ".wav")) != null)
                return Cached(f, "", () => new AudioClip(File.ReadAllBytes(f), Path.GetFileNameWithoutExtension(f)));
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in textExts)
                    if ((f = File_(path, ext)) != null)
                        return Cached(f, "", () => new TextAsset(File.ReadAllBytes(f), Path.GetFileNameWithoutExtension(f)));
            return null;
        }
        static Object Cached(string file, string kind, Func<Object> load)
        {
            if (cache.TryGetValue(file + "|" + kind, out var o)) return o;
            o = load();
            if (o is not null) cache[file + "|" + kind] = o;
            return o;
        }


        /// <summary>
        /// Unity reads prefabs in its own serialized form, but this stub reads a line format.
        /// Objects are nested by two spaces of indent and may carry '|' words (inactive, tag=X,
        /// layer=N). A '+Type field=value' line adds a component, or fills the Transform, on the
        /// last object. Values are set only after the tree is built and the root is cached, so '@'
        /// and 'prefab:' references can reach it. A second top-level object is dropped with a
        /// warning.
        /// </summary>
        static GameObject LoadPrefab(string file)
        {
            var stack = new List<GameObject>();
            GameObject root = null, cur = null;
            var sets = new List<(object target, string member, string value, string where)>();
            var lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string raw = lines[n].TrimEnd(), s = raw.Trim(), where = file + ":" + (n + 1);
                if (s.Length == 0 || s[0] == '#') continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                if (s[0] == '+')
                {
                    var toks = Tokens(s.Substring(1));
                    var type = toks.Count > 0 ? FindType(toks[0], typeof(Component)) : null;
                    if (cur == null || type == null) { Debug.LogWarning(where + ": unknown component '" + s + "'"); continue; }
                    Component c = typeof(Transform).IsAssignableFrom(type) ? cur.transform : cur.AddRaw(type);
                    foreach (var tk in toks.Skip(1))
                    {
                        int eq = tk.IndexOf('=');
                        if (eq <= 0) Debug.LogWarning(where + ": expected field=value, got '" + tk + "'");
                        else sets.Add((c, tk.Substring(0, eq), tk.Substring(eq + 1), where));
                    }
                    continue;
                }
                string name = s, attrs = "";
                int bar = s.IndexOf('|');
                if (bar >= 0) { name = s.Substring(0, bar).Trim(); attrs = s.Substring(bar + 1); }
                var go = new GameObject(name, true, true);
                foreach (var a in attrs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    if (a == "inactive") go.activeSelf_ = false;
                    else if (a.StartsWith("tag=")) go.tag = a.Substring(4);
                    else if (a.StartsWith("layer=")) go.layer = int.Parse(a.Substring(6), CultureInfo.InvariantCulture);
                depth = Math.Min(depth, stack.Count);
                if (depth == 0)
                {
                    if (root != null) { Debug.LogWarning(where + ": a prefab has one root; '" + name + "' ignored"); cur = null; continue; }
                    root = go;
                }
                else { var p = stack[depth - 1].transform; go.transform.m_parent = p; p.children.Add(go.transform); }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                cur = go;
            }
            if (root == null) return null;
            cache[file + "|"] = root;
            foreach (var (t, m, v, w) in sets) Assign(t, m, v, root, w);
            return root;
        }

        /// <summary>
        /// Unity's .asset form is not read: here the first non-blank, non-'#' line must be
        /// '+TypeName' of a ScriptableObject type, each later 'field=value' line sets a member, and
        /// the object takes the file's name.
        /// </summary>
        static ScriptableObject LoadAsset(string file)
        {
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && l[0] != '#').ToList();
            var type = lines.Count > 0 && lines[0][0] == '+' ? FindType(lines[0].Substring(1).Trim(), typeof(ScriptableObject)) : null;
            if (type == null) { Debug.LogWarning(file + ": expected '+TypeName' of a ScriptableObject on the first line"); return null; }
            var so = ScriptableObject.CreateInstance(type);
            so.m_name = Path.GetFileNameWithoutExtension(file);
            foreach (var l in lines.Skip(1))
            {
                int eq = l.IndexOf('=');
                if (eq > 0) Assign(so, l.Substring(0, eq).Trim(), l.Substring(eq + 1).Trim(), null, file);
            }
            return so;
        }

        internal static Type FindType(string name, Type baseType)
        {
            lock (types)
            {
                if (types.TryGetValue((name, baseType), out var t)) return t;
                try { Assembly.Load("Assembly-CSharp"); } catch { }
                var asms = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && !Regex_System(a.GetName().Name))
                    .OrderBy(a => a == typeof(Object).Assembly ? 0 : a.GetName().Name == "Assembly-CSharp" ? 1 : 2);
                foreach (var a in asms)
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                    t = ts.FirstOrDefault(x => (x.Name == name || x.FullName == name) && baseType.IsAssignableFrom(x) && !x.IsAbstract);
                    if (t != null) break;
                }
                return types[(name, baseType)] = t;
            }
        }
        static bool Regex_System(string n) => n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib";

        static void Assign(object target, string member, string value, GameObject root, string where)
        {
            FieldInfo fi = null; PropertyInfo pi = null;
            for (var t = target.GetType(); t != null && fi == null && pi == null; t = t.BaseType)
            {
                const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                fi = t.GetField(member, bf);
                if (fi == null) { pi = t.GetProperty(member, bf); if (pi?.SetMethod == null) pi = null; }
            }
            if (fi == null && pi == null) { Debug.LogWarning(where + ": " + target.GetType().Name + " has no member '" + member + "'"); return; }
            try
            {
                var v = Parse(value, fi?.FieldType ?? pi.PropertyType, root);
                if (fi != null) fi.SetValue(target, v); else pi.SetValue(target, v);
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogWarning(where + ": cannot set " + member + "=" + value + ": " + e.Message);
            }
        }

        static List<string> Tokens(string s) => SplitOutsideQuotes(s, ' ').Where(x => x.Length > 0).ToList();
        static List<string> SplitOutsideQuotes(string s, char sep)
        {
            var r = new List<string>(); var b = new StringBuilder(); bool q = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (q && c == '\\' && i + 1 < s.Length) { b.Append(c).Append(s[++i]); continue; }
                if (c == '"') q = !q;
                if (c == sep && !q) { r.Add(b.ToString()); b.Clear(); } else b.Append(c);
            }
            r.Add(b.ToString());
            return r;
        }
        static string Unq(string v)
        {
            v = v.Trim();
            if (v.Length < 2 || v[0] != '"' || v[v.Length - 1] != '"') return v;
            var b = new StringBuilder();
            for (int i = 1; i < v.Length - 1; i++)
            {
                char c = v[i];
                if (c == '\\' && i + 1 < v.Length - 1) { c = v[++i]; b.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c); } else b.Append(c);
            }
            return b.ToString();
        }

        static object Parse(string v, Type t, GameObject root)
        {
            v = v.Trim();
            if (t == typeof(string)) return Unq(v);
            bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (t.IsArray || list)
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.Length == 0 ? new List<object>() : SplitOutsideQuotes(v, ';').Select(x => Parse(x, et, root)).ToList();
                if (list) { var l = (IList)Activator.CreateInstance(t); foreach (var x in items) l.Add(x); return l; }
                var a = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            string u = Unq(v);
            if (t.IsEnum) return Enum.Parse(t, u, true);
            if (t == typeof(bool)) return u.Equals("true", StringComparison.OrdinalIgnoreCase) || u == "1";
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(u, t, CultureInfo.InvariantCulture);
            float[] F() => u.Split(',').Select(x => float.Parse(x.Trim(), CultureInfo.InvariantCulture)).Concat(new float[4]).ToArray();
            if (t == typeof(Vector2)) { var f = F(); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3)) { var f = F(); return new Vector3(f[0], f[1], f[2]); }
            if (t == typeof(Color)) { var f = F(); return new Color(f[0], f[1], f[2], u.Split(',').Length > 3 ? f[3] : 1); }
            if (t == typeof(Color32)) { var f = F(); return (Color32)new Color(f[0], f[1], f[2], u.Split(',').Length > 3 ? f[3] : 1); }
            if (t == typeof(Rect)) { var f = F(); return new Rect(f[0], f[1], f[2], f[3]); }
            if (t == typeof(Quaternion)) { var f = F(); return u.Split(',').Length > 3 ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(f[0], f[1], f[2]); }
            if (t == typeof(AnimationCurve))
                return new AnimationCurve(SplitOutsideQuotes(u, ';').Where(k => k.Trim().Length > 0)
                    .Select(k => { var f = k.Split(',').Select(x => float.Parse(x.Trim(), CultureInfo.InvariantCulture)).Concat(new float[4]).ToArray(); return new Keyframe(f[0], f[1], f[2], f[3]); }).ToArray());
            if (u == "" || u == "null") return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject g = u.StartsWith("@") && root is not null ? (u == "@" ? root : root.transform.Find(u.Substring(1))?.gameObject)
                    : u.StartsWith("prefab:") ? Load<GameObject>(u.Substring(7)) : null;
                if (g is null) throw new Exception("object not found: " + u);
                if (t == typeof(GameObject)) return g;
                return g.GetComponent(t) ?? throw new Exception("no " + t.Name + " on " + u);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Load(u, t) ?? throw new Exception("resource not found: " + u);
            throw new NotSupportedException("values of type " + t.Name);
        }
    }
}
