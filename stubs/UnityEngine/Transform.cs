// Stand-in for Unity's UnityEngine.Transform and RectTransform (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public virtual Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        /// <summary>
        /// Scales multiply axis by axis regardless of rotation; Unity derives lossyScale from the
        /// world matrix, so a rotated parent changes it here differently.
        /// </summary>
        public Vector3 lossyScale => m_parent is null ? m_LocalScale : Vector3.Scale(m_parent.lossyScale, m_LocalScale);
        public Quaternion rotation
        {
            get => m_parent is null ? m_LocalRotation : m_parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 position
        {
            get => m_parent is null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && p.IsChildOf(this)) { Debug.LogError("Cannot make a transform a child of itself."); return; }
            if (ReferenceEquals(p, m_parent)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            Siblings().Remove(this);
            m_parent = p;
            Siblings().Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
            }
            Engine.RefreshTree(gameObject);
        }
        List<Transform> Siblings() => m_parent is not null ? m_parent.children : gameObject.isAsset ? new List<Transform>() : Engine.roots;
        public void SetSiblingIndex(int i)
        {
            var s = Siblings(); if (!s.Remove(this)) return;
            s.Insert(Math.Clamp(i, 0, s.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Path of child names ("a/b"), inactive children included.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if ((t = next) is null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

        internal void ToRect()
        {
            var r = new RectTransform { m_go = m_go, m_parent = m_parent, children = children, m_LocalPosition = m_LocalPosition, m_LocalRotation = m_LocalRotation, m_LocalScale = m_LocalScale };
            var s = Siblings(); int i = s.IndexOf(this); if (i >= 0) s[i] = r;
            foreach (var c in children) c.m_parent = r;
            m_go.SwapTransform(r);
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        // Plain model: the anchored position is the local position.
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        Vector2 ParentSize => m_parent is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 Size => sizeDelta + Vector2.Scale(ParentSize, anchorMax - anchorMin);
        public Rect rect { get { var s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
    }
}
