// Stand-in for Unity's UnityEngine.TextAsset (engine not available here).
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, no public constructor and no bytes property.
    /// </summary>
    public class TextAsset : Object
    {
        byte[] data;
        internal TextAsset(byte[] bytes, string name) { data = bytes ?? new byte[0]; m_name = name; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() => text;
    }
}
