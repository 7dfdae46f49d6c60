// Stand-in for Unity's UnityEngine.AudioSource (engine not available here): nothing is heard; play state follows the simulated clock.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        // A one-shot clip counts as playing for this long (simulated seconds).
        const float OneShotLength = 1f;

        bool playing;
        float stopAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying => playing && (loop || Time.time < stopAt);

        public void Play()
        {
            playing = true;
            stopAt = Time.time + OneShotLength;
        }

        public void Stop() => playing = false;
    }
}
