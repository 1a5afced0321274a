// Stand-in for Unity's UnityEngine.RectTransformUtility (engine not available here): the screen
// point goes through the camera (identity) into the rectangle's local space.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null) return false;
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            return rect.rect.Contains(rect.InverseTransformPoint(world));
        }
    }
}
