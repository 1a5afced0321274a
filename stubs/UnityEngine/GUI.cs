// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState; engine not available
// here). Each OnGUI pass records its labels and buttons for the player's screen print; a button
// returns true on the pass after the player clicked its label.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        internal static List<string> last = new List<string>(), current;
        internal static string click;
        internal static bool clicked;

        internal static void BeginPass() { current = new List<string>(); clicked = false; }
        internal static void EndPass() { last = current; current = null; click = null; }
        internal static void Reset() { last = new List<string>(); current = null; click = null; }
        static string Q(string s) => "\"" + (s ?? "").Replace("\n", "\\n").Replace("\r", "") + "\"";

        public static void Label(Rect position, string text, GUIStyle style) => current?.Add("GUI label " + Q(text));
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (current == null) return false;
            current.Add("GUI button " + Q(text));
            if (clicked || click != text) return false;
            clicked = true; click = null;
            return true;
        }
    }
}
