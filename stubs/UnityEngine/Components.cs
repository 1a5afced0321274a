// Stand-in for Unity's UnityEngine.CharacterController, Animator and SpriteRenderer (engine not
// available here). SimpleMove moves by speed * deltaTime.

namespace UnityEngine
{
    public class CharacterController : Component
    {
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += speed * Time.deltaTime;
            return true;
        }
    }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
}
