// Stand-in for Unity's UnityEngine.CharacterController, Animator and SpriteRenderer (engine not
// available here). SimpleMove moves by speed * deltaTime and is always grounded; the Animator only
// records what it is told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class CharacterController : Component
    {
        public bool isGrounded => true;
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += speed * Time.deltaTime;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
