// Stand-in for Unity's UnityEngine.Component and Behaviour (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Components reach their GameObject through m_go and pass every lookup on to it.
    /// Behaviour.Refresh sends Awake the first time the object is active in the hierarchy, even
    /// when the behaviour is disabled, as Unity does. After that it sends OnEnable or OnDisable
    /// when the on-state changes.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_go;
        public GameObject gameObject => m_go;
        public Transform transform => m_go?.transform;
        public override string name { get => m_go?.name; set { if (m_go is not null) m_go.name = value; } }
        public Component GetComponent(Type t) => m_go.GetComponent(t);
        public T GetComponent<T>() => m_go.GetComponent<T>();
        public Component GetComponent(string type) => m_go.GetComponent(type);
        public Component[] GetComponents(Type t) => m_go.GetComponents(t);
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public Component GetComponentInChildren(Type t, bool includeInactive = false) => m_go.GetComponentInChildren(t, includeInactive);
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => m_go.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);
    }

    // Lifecycle messages (Awake, OnEnable, Start, Update ... OnDestroy) go to every Behaviour,
    // found by name (any visibility) on its class.
    public class Behaviour : Component
    {
        bool m_Enabled = true;
        [NonSerialized] internal bool awoken, isOn, started;
        public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); } }
        public bool isActiveAndEnabled => isOn;

        internal void Refresh()
        {
            if (destroyed || m_go is null) return;
            bool act = m_go.activeInHierarchy;
            if (!act && this is MonoBehaviour mb) mb.StopRoutines();
            if (act && !awoken)
            {
                awoken = true; Engine.Call(this, "Awake");
                if (destroyed) return;
                act = m_go.activeInHierarchy;
            }
            bool on = act && m_Enabled;
            if (on != isOn) { isOn = on; Engine.Call(this, on ? "OnEnable" : "OnDisable"); }
        }
    }
}
