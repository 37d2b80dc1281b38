// Part of the plain stand-in for the Unity engine (Unity can't run here): sound sources that keep time but make no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioListener : Behaviour
    {
        static bool paused;
        public static bool pause { get { return paused; } set { paused = value; } }
        internal static void Reset() { paused = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool ignoreListenerPause;
        bool playing, paused;
        float playTime;

        public bool isPlaying { get { return playing && !paused; } }

        // Play resumes a paused source; otherwise it starts the clip from the beginning.
        public void Play()
        {
            if (clip == null) return;
            if (!(playing && paused)) playTime = 0f;
            playing = true;
            paused = false;
        }

        public void Stop() { playing = false; paused = false; playTime = 0f; }
        public void Pause() { if (playing) paused = true; }

        void Update()
        {
            if (!playing || paused || (AudioListener.pause && !ignoreListenerPause)) return;
            if (clip == null) { Stop(); return; }
            playTime += Time.unscaledDeltaTime;
            float length = clip.length;
            if (playTime < length) return;
            if (loop && length > 0f) playTime %= length;
            else Stop();
        }
    }
}
