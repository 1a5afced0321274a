// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, GUIContent; engine not
// available here). Each OnGUI pass records its labels and buttons for the player's screen print;
// a button returns true on the pass after the player clicked its label.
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
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public bool wordWrap;
        public string name = "";
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other != null) { normal = other.normal; fontSize = other.fontSize; wordWrap = other.wordWrap; } }
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public static class GUI
    {
        internal static List<string> last = new List<string>(), current;
        internal static string click;
        internal static bool clicked;
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;

        internal static void BeginPass() { current = new List<string>(); clicked = false; }
        internal static void EndPass() { last = current; current = null; click = null; }
        internal static void Reset() { last = new List<string>(); current = null; click = null; }
        static string Q(string s) => "\"" + (s ?? "").Replace("\n", "\\n").Replace("\r", "") + "\"";

        public static void Label(Rect position, string text) => current?.Add("GUI label " + Q(text));
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
        public static void Label(Rect position, GUIContent content) => Label(position, content?.text);
        public static void Box(Rect position, string text) => current?.Add("GUI box " + Q(text));
        public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);
        public static bool Button(Rect position, string text)
        {
            if (current == null) return false;
            current.Add("GUI button " + Q(text));
            if (clicked || click != text || !enabled) return false;
            clicked = true; click = null;
            return true;
        }
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
        public static bool Button(Rect position, GUIContent content) => Button(position, content?.text);
        public static string TextField(Rect position, string text) { current?.Add("GUI field " + Q(text)); return text; }
        public static string TextField(Rect position, string text, GUIStyle style) => TextField(position, text);
    }
}
