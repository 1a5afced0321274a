// Stand-in for Unity's UnityEngine.UI.Text (engine not available here). Preferred sizes are a plain
// estimate: half the font size per ASCII character, the full size per other character, one font
// size per line.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public Text() { color = new Color(0.196f, 0.196f, 0.196f, 1f); }
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get; set; } = 14;

        public float preferredWidth
        {
            get
            {
                float best = 0;
                foreach (var line in m_Text.Split('\n'))
                {
                    float w = 0;
                    foreach (char c in line) w += c < 128 ? fontSize * 0.5f : fontSize;
                    best = Mathf.Max(best, w);
                }
                return best;
            }
        }
        public float preferredHeight => m_Text.Split('\n').Length * fontSize;
    }
}
