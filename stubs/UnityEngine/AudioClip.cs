// Stand-in for Unity's UnityEngine.AudioClip (engine not available here): length from a WAV header.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only length is worked out, from the WAV fmt and data chunks; Unity's AudioClip also exposes
    /// samples, channels and frequency.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }
        internal AudioClip(byte[] wav, string name)
        {
            m_name = name;
            if (wav == null || wav.Length < 12) return;
            int bits = 16, channels = 0, frequency = 0;
            for (int p = 12; p + 8 <= wav.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, p, 4);
                int size = BitConverter.ToInt32(wav, p + 4);
                if (id == "fmt " && p + 24 <= wav.Length) { channels = BitConverter.ToInt16(wav, p + 10); frequency = BitConverter.ToInt32(wav, p + 12); bits = BitConverter.ToInt16(wav, p + 22); }
                if (id == "data" && channels > 0 && frequency > 0 && bits > 0)
                {
                    size = Math.Min(size, wav.Length - p - 8);
                    length = (float)(size / (channels * bits / 8)) / frequency;
                }
                p += 8 + size + (size & 1);
            }
        }
    }
}
