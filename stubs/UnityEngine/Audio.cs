// Stands in for the Unity engine: sound, as plain state. A source plays from Play until Stop, or
// until its clip's length has passed when it does not loop. Nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        bool paused;
        float startedAt;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public float spatialBlend { get; set; }

        public bool isPlaying => playing && (loop || clip == null || clip.length <= 0f || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void UnPause()
        {
            playing = playing || paused;
            paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
