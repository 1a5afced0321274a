// Stand-in for Unity's UnityEngine.AudioSource (engine not available here):
// nothing is heard; a played clip counts as playing for its length (divided by the pitch) in game
// time, or until stopped when it loops.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float started;
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying => playing && clip != null && isActiveAndEnabled
            && (loop || Time.time - started < clip.length / Mathf.Abs(pitch));
        public void Play() { if (clip == null) return; playing = true; started = Time.time; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() => Stop();
    }
}
