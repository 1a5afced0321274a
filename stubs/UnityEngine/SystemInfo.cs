// Stand-in for Unity's UnityEngine.SystemInfo (engine not available here): the device id is made
// once and kept in <persistentDataPath>/deviceid.txt.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Application.persistentDataPath + "/deviceid.txt";
                var id = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                if (id.Length == 0) File.WriteAllText(file, id = Guid.NewGuid().ToString("N"));
                return id;
            }
        }
        public static string deviceModel => "PC";
    }
}
