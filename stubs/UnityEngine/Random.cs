// Stand-in for Unity's UnityEngine.Random (engine not available here): one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        public static float value => (float)rng.Next(0, 16777217) / 16777216f;
        // max exclusive; when max < min the result lies in (max, min].
        public static int Range(int min, int max) => min == max ? min : min < max ? rng.Next(min, max) : max + 1 + rng.Next(min - max);
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
