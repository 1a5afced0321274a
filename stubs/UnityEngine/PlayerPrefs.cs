// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not available here): kept in
// <persistentDataPath>/PlayerPrefs.txt (one "type key value" line each, escaped), written on every
// change so a restart keeps them. A key has one type; reading it as another gives the default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity keeps PlayerPrefs in a platform store, such as the Windows registry, not under
    /// persistentDataPath. Unity also offers HasKey, DeleteKey and Save, which this stub lacks.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs()
        {
            string file = Application.persistentDataPath + "/PlayerPrefs.txt";
            if (prefs != null && file == loadedFrom) return prefs;
            prefs = new Dictionary<string, object>(); loadedFrom = file;
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                    if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) prefs[k] = i;
                    else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) prefs[k] = f;
                    else if (p[0] == "s") prefs[k] = v;
                }
            return prefs;
        }

        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in prefs)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : (string)kv.Value;
                sb.Append(t).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
            }
            File.WriteAllText(loadedFrom + ".tmp", sb.ToString());
            File.Move(loadedFrom + ".tmp", loadedFrom, true);
        }

        static void Set(string key, object value) { lock (gate) { Prefs()[key] = value; Write(); } }
        static T Get<T>(string key, T defaultValue)
        {
            lock (gate) return Prefs().TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void DeleteAll() { lock (gate) { Prefs().Clear(); Write(); } }
    }
}
