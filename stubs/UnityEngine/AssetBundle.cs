// Stand-in for Unity's UnityEngine.AssetBundle (engine not available here): the bundle file is a
// zip archive; each entry is an asset named by its entry path (lower case, as Unity lists asset
// names) and loads as a TextAsset. LoadAsset also finds an entry by file name, and without
// extension, ignoring case.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Reads a zip archive into a map from each lower-cased entry path to its file name and bytes.
    /// LoadAsset then makes and caches one TextAsset per entry, unlike Unity, which reads its own
    /// serialized bundle format.
    /// </summary>
    public class AssetBundle : Object
    {
        Dictionary<string, (string name, byte[] data)> entries = new Dictionary<string, (string, byte[])>();
        readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return LoadFromMemory(File.ReadAllBytes(path), Path.GetFileName(path));
        }
        public static AssetBundle LoadFromMemory(byte[] binary) => LoadFromMemory(binary, "");
        static AssetBundle LoadFromMemory(byte[] binary, string name)
        {
            try
            {
                var ab = new AssetBundle { m_name = name };
                using (var zip = new ZipArchive(new MemoryStream(binary ?? new byte[0]), ZipArchiveMode.Read))
                    foreach (var e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        var ms = new MemoryStream();
                        using (var s = e.Open()) s.CopyTo(ms);
                        ab.entries[e.FullName.Replace('\\', '/').ToLowerInvariant()] = (Path.GetFileNameWithoutExtension(e.FullName), ms.ToArray());
                    }
                return ab;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + name + "'.");
                return null;
            }
        }

        public string[] GetAllAssetNames() => entries.Keys.ToArray();

        string Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            name = name.Replace('\\', '/').ToLowerInvariant();
            if (entries.ContainsKey(name)) return name;
            static string NoExt(string p) { int s = p.LastIndexOf('/'), d = p.LastIndexOf('.'); return d > s ? p.Substring(0, d) : p; }
            return entries.Keys.FirstOrDefault(k => NoExt(k) == name)
                ?? entries.Keys.FirstOrDefault(k => Path.GetFileName(k) == name || Path.GetFileNameWithoutExtension(k) == name);
        }

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            var key = Find(name);
            // Every asset here is a TextAsset, so asking for any other type, such as Texture2D,
            // gives null.
            if (key == null || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            if (!loaded.TryGetValue(key, out var t)) loaded[key] = t = new TextAsset(entries[key].data, entries[key].name);
            return t;
        }
    }
}
