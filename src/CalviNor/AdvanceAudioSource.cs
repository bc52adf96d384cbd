/*
 * Wraps an AudioSource with an optional start delay that survives pause and resume, one-shot or
 * scheduled playback, and events raised before start and after the clip's remaining length. Play
 * either calls PlayDelayed at once or after the unspent part of the delay. PlayDelayed then picks
 * the playback mode and arms a timer that raises AudioSourceDidFinish. Pause and Stop cancel both
 * pending calls by method name, so renaming PlayDelayed or AudioSourceFinish silently breaks them.
 */
using UnityEngine;

namespace CalviNor
{
    public class AdvanceAudioSource : MonoBehaviour
    {
        public AudioSource BaseAudioSource;

        public bool PlayOnAwake;

        public bool OneShot;

        public float Delay;

        protected float StartTime;

        protected float DelayedTime;

        public double ScheduledTime;

        public bool IsBGM;

        public bool DestroyOnStop;

        public float OneShotVolumeScale = 1.0f;

        void Awake()
        {
            if (this.PlayOnAwake)
            {
                // With PlayOnAwake set, playback goes through SoundManager so its music and
                // effects switches apply.
                Singleton<SoundManager>.Instance.Play(this);
            }
        }

        public virtual void InitWithAudioClip(AudioClip clip)
        {
            AudioSource m_AudioSource = this.gameObject.AddComponent<AudioSource>();
            m_AudioSource.clip = clip;
            this.BaseAudioSource = m_AudioSource;
        }

        void OnDestroy()
        {
            if (this.BaseAudioSource != null)
            {
                // Destroys only the AudioSource component this wrapper holds, such as the one
                // InitWithAudioClip added.
                Destroy(this.BaseAudioSource);
            }
        }

        public virtual void Play()
        {
            if (this.Delay > 0)
            {
                this.StartTime = Time.realtimeSinceStartup;
                // DelayedTime is the part of the delay already spent before a Pause: with Delay 2
                // and 0.5 spent, the wait is 1.5 more.
                Invoke("PlayDelayed", this.Delay - this.DelayedTime);
            }
            else
            {
                this.PlayDelayed();
            }
        }

        public virtual void Pause()
        {
            // Adds how much of the delay had run so UnPause can resume it; a second Pause adds nothing.
            if (IsInvoking("PlayDelayed") || IsInvoking("AudioSourceFinish"))
                this.DelayedTime += Time.realtimeSinceStartup - StartTime;
            this.BaseAudioSource.Pause();
            CancelInvoke("PlayDelayed");
            CancelInvoke("AudioSourceFinish");
        }

        public virtual void UnPause()
        {
            this.Play();
        }

        public virtual void Stop()
        {
            this.BaseAudioSource.Stop();
            CancelInvoke("PlayDelayed");
            CancelInvoke("AudioSourceFinish");
            this.DelayedTime = 0;
            if (this.DestroyOnStop)
            {
                Destroy(this.gameObject);
            }
        }

        protected virtual void PlayDelayed()
        {
            this.DelayedTime = 0;
            if (this.AudioSourceWillStart != null)
            {
                this.AudioSourceWillStart(this);
            }
            // OneShot takes precedence, then a positive ScheduledTime, which PlayScheduled reads
            // on the audio DSP clock, and otherwise a plain Play.
            if (this.OneShot)
            {
                this.BaseAudioSource.PlayOneShot(BaseAudioSource.clip, OneShotVolumeScale);
            }
            else if (this.ScheduledTime > 0)
            {
                this.BaseAudioSource.PlayScheduled(this.ScheduledTime);
            }
            else
            {
                this.BaseAudioSource.Play();
            }

            // Raises the finish event after the clip's remaining seconds, so a 10 s clip at time 4
            // fires in 6 s. A missing clip throws here.
            Invoke("AudioSourceFinish", this.BaseAudioSource.clip.length - this.BaseAudioSource.time);
        }

        protected virtual void AudioSourceFinish()
        {
            if (this.AudioSourceDidFinish != null)
            {
                this.AudioSourceDidFinish(this);
            }
        }

        public delegate void CustomAudioSourceEvent(AdvanceAudioSource s);

        public event CustomAudioSourceEvent AudioSourceWillStart;
        public event CustomAudioSourceEvent AudioSourceDidFinish;
    }
}
