/*
 * The tutorial mask (on NoviceTutorialPanel's Bg): CreateRectangleMask opens the mask with its hole
 * over the target, and through EventPenetrate lets clicks pass only inside the target's rectangle.
 */
using UnityEngine;

public class GuideMask : MonoBehaviour
{
    private EventPenetrate eventPenetrate;

    /// <summary>
    /// 创建矩形遮罩
    /// </summary>
    public void CreateRectangleMask(GameObject target)
    {
        if (!eventPenetrate)
        {
            eventPenetrate = GetComponent<EventPenetrate>();
            if (!eventPenetrate)
            {
                eventPenetrate = gameObject.AddComponent<EventPenetrate>();
            }
        }
        eventPenetrate.SetTargetImage(target);
        gameObject.SetActive(true);
    }
}
