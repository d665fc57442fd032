// Stand-in for UnityEngine.AudioSource and AudioListener: nothing is heard here, but a source keeps its clip,
// volume, loop and whether it is playing or paused, so that a test can read what the game played.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float _volume = 1f;
        private bool playing, paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // Playing stops when the source is disabled or its object deactivated, as in Unity.
        public bool isPlaying { get { return playing && !paused && enabled && gameObject != null && gameObject.activeInHierarchy; } }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                // Unity reports this as a warning; here it is an ordinary log line.
                Debug.Log("Can not play a disabled audio source");
                return;
            }
            playing = clip != null;
            paused = false;
        }

        public void Pause() { if (isPlaying) paused = true; }

        public void UnPause() { if (playing && paused) paused = false; }

        public void Stop()
        {
            playing = false;
            paused = false;
        }
    }

    public static class AudioListener
    {
        private static float _volume = 1f;

        static AudioListener()
        {
            EngineHost.OnReset += () => _volume = 1f;
        }

        public static float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }
    }
}
