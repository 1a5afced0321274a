// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine not available here). The content's
// anchoredPosition is its scroll offset (0 = start; x goes negative to the right, y positive
// downwards); after each frame's updates a change of it raises onValueChanged with the
// normalized position, as Unity does in LateUpdate. A drag on the list (the player hands it to the
// nearest handler above the dragged item) moves the content by the pointer's move on the axes that
// are allowed, stopping it at either end; no inertia or elasticity.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 prev;
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        Vector2 Range()
        {
            var view = (viewport != null ? viewport : transform as RectTransform)?.rect.size ?? Vector2.zero;
            var c = content != null ? content.rect.size : Vector2.zero;
            return new Vector2(c.x - view.x, c.y - view.y);
        }
        public float horizontalNormalizedPosition
        {
            get { var r = Range().x; return content == null || r <= 0 ? 0 : -content.anchoredPosition.x / r; }
            set { var r = Range().x; if (content != null && r > 0) content.anchoredPosition = new Vector2(-value * r, content.anchoredPosition.y); }
        }
        public float verticalNormalizedPosition
        {
            get { var r = Range().y; return content == null || r <= 0 ? 0 : 1 - content.anchoredPosition.y / r; }
            set { var r = Range().y; if (content != null && r > 0) content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1 - value) * r); }
        }
        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 r = Range(), p = content.anchoredPosition;
            if (horizontal) p.x = Mathf.Clamp(p.x + eventData.delta.x, -Mathf.Max(r.x, 0), 0);
            if (vertical) p.y = Mathf.Clamp(p.y + eventData.delta.y, 0, Mathf.Max(r.y, 0));
            content.anchoredPosition = p;
        }

        void OnEnable() { if (content != null) prev = content.anchoredPosition; }
        void LateUpdate()
        {
            if (content == null || content.anchoredPosition == prev) return;
            prev = content.anchoredPosition;
            onValueChanged.Invoke(normalizedPosition);
        }
    }
}
