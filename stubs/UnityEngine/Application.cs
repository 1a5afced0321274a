// Stand-in for Unity's UnityEngine.Application (engine not available here). Paths come from
// UNITY_DATA_PATH (default <current dir>/userdata), with a copy of src/StreamingAssets under
// Assets/StreamingAssets; the platform is the editor's.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        static string made;
        static string Dir(string p) { if (p != made) { Directory.CreateDirectory(p); made = p; } return p.Replace('\\', '/'); }
        public static string persistentDataPath => Dir(Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_DATA_PATH") is string s && s != "" ? s : Path.Combine(Directory.GetCurrentDirectory(), "userdata")));
        public static string dataPath => persistentDataPath + "/Assets";
        // As a build carries the project's StreamingAssets folder: src/StreamingAssets (beside the
        // Resources folder) is copied into the data folder the first time the path is asked for.
        public static string streamingAssetsPath
        {
            get
            {
                string p = dataPath + "/StreamingAssets", from = Resources.Root == null ? null : Path.Combine(Path.GetDirectoryName(Resources.Root), "StreamingAssets");
                if (!Directory.Exists(p) && from != null && Directory.Exists(from))
                    foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                    {
                        string to = Path.Combine(p, Path.GetRelativePath(from, f));
                        Directory.CreateDirectory(Path.GetDirectoryName(to));
                        File.Copy(f, to);
                    }
                return p;
            }
        }
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var h = logMessageReceived;
            if (h == null) return;
            try { h(condition, stackTrace, type); } catch (Exception e) { Console.Error.WriteLine("logMessageReceived handler failed: " + e); }
        }

        // Raised once when the player quits, after OnApplicationQuit.
        public static event Action quitting;
        internal static void RaiseQuitting() => quitting?.Invoke();

        public static void LoadLevel(string name) => Debug.Log("Scene '" + name + "' is not part of this build; staying in the current scene.");
        public static void LoadLevel(int index) => LoadLevel("#" + index);
    }
}
