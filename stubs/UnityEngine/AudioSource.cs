// Stand-in for Unity's UnityEngine.AudioSource and AudioListener (engine not available here):
// nothing is heard; a played clip counts as playing for its length (divided by the pitch) in game
// time, or until stopped when it loops.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float started, pausedAt = -1;
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying => playing && clip != null && isActiveAndEnabled
            && (loop || Time.time - started < clip.length / Mathf.Abs(pitch));
        public void Play() { if (clip == null) return; playing = true; pausedAt = -1; started = Time.time; }
        public void Stop() { playing = false; pausedAt = -1; }
        public void Pause() { if (!isPlaying) return; pausedAt = Time.time - started; playing = false; }
        public void UnPause() { if (pausedAt < 0) return; started = Time.time - pausedAt; pausedAt = -1; playing = true; }
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() => Stop();
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }
}
