// Stand-in for Unity's UnityEngine.Screen and ScreenCapture (engine not available here): a
// 1080 x 1920 portrait screen; a screenshot is a blank 1x1 PNG (a relative file name is put under
// persistentDataPath, as on a phone), written at the end of the frame, after the frame is drawn, as in Unity.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class ScreenCapture
    {
        static readonly List<string> pending = new List<string>();
        public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
        public static void CaptureScreenshot(string filename, int superSize) =>
            pending.Add(Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename));

        internal static void EndFrame()
        {
            foreach (string path in pending)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllBytes(path, new Texture2D(1, 1).EncodeToPNG());
            }
            pending.Clear();
        }
    }
}
