// Stand-in for Unity's UnityEngine.Object (engine not available here): identity, null behaviour of
// destroyed objects, Instantiate (hierarchy clone with field copy and reference remapping), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = System.Threading.Interlocked.Increment(ref nextId);
        [NonSerialized] internal string m_name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => m_name; set => m_name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        // Destroyed objects and components that were never added to a GameObject compare equal to null.
        internal static bool IsNull(Object o) => o is null || o.destroyed || (o is Component c && c.m_go is null);
        public static bool operator ==(Object a, Object b)
        {
            if (a is null && b is null) return true;
            if (b is null) return IsNull(a);
            if (a is null) return IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t <= 0) Engine.destroyQueue.Add(obj); else Engine.delayed.Add((Time.time + t, obj));
        }
        /// <summary>
        /// Does nothing in this stub, while Unity moves the target, or the root of its GameObject,
        /// out of the current scene so that loading another scene does not destroy it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var g in Engine.SceneObjects(true))
            {
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (var c in g.components) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
            }
            return r.ToArray();
        }

        public static Object Instantiate(Object original) => Clone(original, null, false, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, (position, rotation));
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, false, (position, rotation));
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, (position, rotation));

        static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 p, Quaternion r)? at)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map, seen);
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var root = CloneTree(src, map);
            foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, seen);
            root.m_name = src.m_name + "(Clone)";
            var t = root.transform;
            Vector3 wp = src.transform.position; Quaternion wr = src.transform.rotation;
            if (parent is null) Engine.roots.Add(t); else { t.m_parent = parent; parent.children.Add(t); }
            if (parent is null ? src.transform.m_parent != null : worldStays) { t.position = wp; t.rotation = wr; }
            if (at != null) { t.position = at.Value.p; t.rotation = at.Value.r; }
            Engine.RefreshTree(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_name, false, src.transform is RectTransform) { tag = src.tag, layer = src.layer, activeSelf_ = src.activeSelf_ };
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddRaw(c.GetType());
            foreach (var ch in src.transform.children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.m_parent = go.transform; go.transform.children.Add(cg.transform);
            }
            return go;
        }

        // Copies instance fields except [NonSerialized] ones; Object references into the clone are
        // remapped; lists, arrays, dictionaries and serializable classes are copied, not shared.
        // Other objects (delegates, threads, plain classes) are not copied: the clone keeps the
        // value its constructor gave, as Unity does for what it does not serialize.
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            // Unlike Unity, whose Instantiate copies only what its serializer handles, this also
            // copies private fields without [SerializeField], readonly fields and dictionaries,
            // which in a Unity clone keep the values the constructor and field initializers gave
            // them.
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        var v = CopyValue(f.GetValue(from), map, seen);
                        if (v != Keep) f.SetValue(to, v);
                    }
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Type) return v;
            if (v is Delegate) return Keep;
            if (seen.TryGetValue(v, out var s)) return s;
            if (v is Array a)
            {
                var r = (Array)a.Clone(); seen[v] = r;
                if (!t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) r.SetValue(Elem(a.GetValue(i), map, seen), i);
                return r;
            }
            if (t.IsGenericType && v is IList l && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var r = (IList)Activator.CreateInstance(t); seen[v] = r;
                if (!typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0])) foreach (var e in l) r.Add(Elem(e, map, seen));
                return r;
            }
            if (t.IsGenericType && v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var r = (IDictionary)Activator.CreateInstance(t); seen[v] = r;
                foreach (DictionaryEntry e in d) r[e.Key] = Elem(e.Value, map, seen);
                return r;
            }
            bool events = false;
            for (var b = t; b != null; b = b.BaseType) events |= b.Namespace == "UnityEngine.Events";
            if (events || (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System")))
            {
                var r = memberwise.Invoke(v, null); seen[v] = r;
                CopyFields(v, r, map, seen);
                return r;
            }
            return Keep;
        }
        static readonly object Keep = new object();
        static object Elem(object e, Dictionary<Object, Object> map, Dictionary<object, object> seen) { var c = CopyValue(e, map, seen); return c == Keep ? e : c; }
    }
}
