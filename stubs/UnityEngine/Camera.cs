// Stand-in for Unity's UnityEngine.Camera (engine not available here): screen and world points are
// the same (the UI is laid out in screen units).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
