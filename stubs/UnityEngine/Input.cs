// Stand-in for Unity's UnityEngine.Input and KeyCode (engine not available here). The player's
// `key` command presses a key for one frame; `drag` moves the mouse position.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        internal static void EndFrame() => down.Clear();
    }
}
