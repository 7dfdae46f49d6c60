/*
 * Wraps the AudioSource of one sound GameObject, holding its playback settings and exposing pause,
 * mute and volume state.
 */
using UnityEngine;

namespace ET
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundData : MonoBehaviour
    {
        public AudioSource audio;
        public bool isLoop;
        public ulong delay;
        public bool isForceReplay = true;

        public float volume = 1;

        public AudioSource GetAudio()
        {
            return audio;
        }

        public bool IsPlaying
        {
            // Null-safe, unlike Mute and Volume, which dereference audio directly.
            get { return audio != null && audio.isPlaying; }
        }
        public bool IsPause { get; set; }

        public void Dispose()
        {
            // Destroys the whole GameObject, not just this component.
            UnityEngine.Object.Destroy(gameObject);
        }

        public SoundType Sound { get; set; }

        public bool Mute
        {
            get { return audio.mute; }
            set { audio.mute = value; }
        }

        public float Volume
        {
            get { return audio.volume; }
            set { audio.volume = value; }
        }
    }
}
