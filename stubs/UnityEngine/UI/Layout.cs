// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup and LayoutElement and UnityEngine.CanvasGroup
// (engine not available here): the components that the scripts look up, and the group's alpha.
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour { }

    public class GridLayoutGroup : MonoBehaviour { }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}
