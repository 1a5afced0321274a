// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup and LayoutElement and UnityEngine.CanvasGroup
// (engine not available here). The grid places its active children (not ignoring layout) in cells
// from the top-left corner, row by row, after each frame's updates.
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        public bool ignoreLayout { get; set; }
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;

        void LateUpdate()
        {
            if (!(transform is RectTransform rt)) return;
            var items = new System.Collections.Generic.List<RectTransform>();
            foreach (Transform c in rt)
                if (c.gameObject.activeSelf && c is RectTransform r && !(c.GetComponent<LayoutElement>() is LayoutElement e && e.enabled && e.ignoreLayout)) items.Add(r);
            if (items.Count == 0) return;
            var area = rt.rect;
            int cols = constraint == Constraint.FixedColumnCount ? constraintCount
                : constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(items.Count / (float)Mathf.Max(1, constraintCount))
                : Mathf.FloorToInt((area.width + spacing.x + 0.001f) / (cellSize.x + spacing.x));
            cols = Mathf.Max(1, cols);
            for (int i = 0; i < items.Count; i++)
            {
                var r = items[i];
                r.sizeDelta = cellSize;
                float x = area.xMin + (i % cols) * (cellSize.x + spacing.x) + cellSize.x * r.pivot.x;
                float y = area.yMax - (i / cols) * (cellSize.y + spacing.y) - cellSize.y * (1 - r.pivot.y);
                r.localPosition = new Vector3(x, y, r.localPosition.z);
            }
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
