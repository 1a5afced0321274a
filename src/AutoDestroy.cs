/*
 * Holds an editable m_timer value, 1.0 by default; Start destroys the object after m_timer seconds.
 */
using UnityEngine;

[AddComponentMenu("Game/AutoDestroy")]
public class AutoDestroy : MonoBehaviour
{
    public float m_timer = 1.0f;

    void Start()
    {
        Destroy(gameObject, m_timer);
    }
}
