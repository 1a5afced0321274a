// Stand-in for Unity's UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelf_ = true, isAsset;
        [NonSerialized] Transform m_transform;
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// This stub stores any int, while Unity accepts only layers 0 to 31 and reports an error
        /// for others.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) => Engine.roots.Add(m_transform);
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
        // Not placed in the scene: used for clones (placed by Instantiate) and for prefab templates (isAsset).
        internal GameObject(string name, bool asset, bool rect)
        {
            m_name = name; isAsset = asset;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_go = this; components.Add(m_transform);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => activeSelf_ && !destroyed && (m_transform.m_parent is null ? !isAsset : m_transform.m_parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (activeSelf_ == value || destroyed) return;
            activeSelf_ = value;
            Engine.RefreshTree(this);
        }

        internal void SwapTransform(Transform t) { components[components.IndexOf(m_transform)] = t; m_transform = t; }
        internal Component AddRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.m_go = this; components.Add(c);
            if (c is Behaviour b && !isAsset) Engine.behaviours.Add(b);
            return c;
        }
        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t))
            {
                if (t == typeof(RectTransform) && !(m_transform is RectTransform)) m_transform.ToRect();
                return m_transform;
            }
            var c = AddRaw(t);
            if (c is Behaviour b) b.Refresh();
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            foreach (var c in components)
                for (var t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type || t.FullName == type) return c;
            return null;
        }
        public Component[] GetComponents(Type t) => components.Where(t.IsInstanceOfType).ToArray();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        void Collect(Type t, bool includeInactive, List<Component> into, bool first)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (t.IsInstanceOfType(c)) { into.Add(c); if (first) return; }
            foreach (var ch in m_transform.children.ToArray())
            {
                ch.gameObject.Collect(t, includeInactive, into, first);
                if (first && into.Count > 0) return;
            }
        }
        public Component GetComponentInChildren(Type t, bool includeInactive = false)
        {
            var l = new List<Component>(); Collect(t, includeInactive, l, true); return l.FirstOrDefault();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
        {
            var l = new List<Component>(); Collect(t, includeInactive, l, false); return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public static GameObject Find(string name) => Engine.FindPath(name);
        /// <summary>
        /// Any tag string is accepted here, and a tag no object carries gives null; Unity instead
        /// throws when the tag is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects(true).FirstOrDefault(g => g.tag == tag);
    }
}
