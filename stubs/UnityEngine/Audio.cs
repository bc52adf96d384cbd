// Stand-ins for UnityEngine.AudioClip (art: a blank clip, length 0 unless set) and AudioSource (holds its clip,
// volume, mixer group and play state; no sound is made).
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; a layout may set it as "m_Length".</summary>
        [SerializeField] float m_Length;

        public AudioClip() { }

        public float length => m_Length;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] AudioMixerGroup m_OutputAudioMixerGroup;
        [SerializeField] float m_Volume = 1f;
        bool playing;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }

        public AudioMixerGroup outputAudioMixerGroup { get => m_OutputAudioMixerGroup; set => m_OutputAudioMixerGroup = value; }

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        /// <summary>The play position in seconds (it does not run: there is no sound).</summary>
        public float time { get; set; }

        /// <summary>True after Play until Stop or Pause.</summary>
        public bool isPlaying => playing;

        public void Play() { playing = true; }

        public void PlayScheduled(double time) { playing = true; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Pause() { playing = false; }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }
    }
}
