// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic and UIVertex (engine not available
// here): colour and raycast flag only; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        protected virtual void OnFillVBO(List<UIVertex> vbo) { }
    }

    public abstract class MaskableGraphic : Graphic { }
}
