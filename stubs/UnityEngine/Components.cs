// Stand-in for Unity's UnityEngine.CharacterController, Animator and SpriteRenderer (engine not
// available here). SimpleMove moves by speed * deltaTime; the Animator only
// records what it is told.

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

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
