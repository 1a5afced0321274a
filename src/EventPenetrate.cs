/*
 * Lets clicks pass through one target's rectangle: inside it this graphic rejects raycasts, and
 * everywhere else it accepts them.
 */
using UnityEngine;

public class EventPenetrate : MonoBehaviour,ICanvasRaycastFilter
{
    GameObject target;
    public void SetTargetImage(GameObject tg)
    {
        target = tg;
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no target set, every point counts as a hit on this graphic.
        if (target == null)
            return true;
        return !RectTransformUtility.RectangleContainsScreenPoint(target.GetComponent<RectTransform>(), sp, eventCamera);
    }
}
