/*
 * Plays sound effects and cycles background music, honouring the GameSave music and effects
 * switches. A clip is loaded by name from Resources under Audio and gets its own
 * AdvanceAudioSource component on this GameObject, routed to sfxMixer; that component is destroyed
 * when its finish event fires. Music runs on a single current AdvanceAudioSource. When the
 * configured BGM source finishes, SwitchBGM loads the next numbered track into it and plays it
 * again.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace CalviNor
{
    public class SoundManager : Singleton<SoundManager>
    {
        [SerializeField]
        private AdvanceAudioSource bgmAudioSource;

        [SerializeField]
        private AudioSource musicSource;

        [SerializeField]
        private AudioMixerGroup sfxMixer;

        private int currentBGM = 0;

        private string soundFolderPath = "Audio";

        private int numOfBGM = 4;

        private void OnEnable()
        {
            this.bgmAudioSource.AudioSourceDidFinish += this.SwitchBGM;
        }

        private void OnDisable()
        {
            this.bgmAudioSource.AudioSourceDidFinish -= this.SwitchBGM;
        }

        protected override void Awake()
        {
            base.Awake();
            this.SwitchBGM(this.bgmAudioSource);
            // The first track starts even with music off and is stopped right after, so a source
            // and clip are already in place for ResumeBGM.
            if (!GameSave.MusicOn)
            {
                StopBGM();
            }

            DontDestroyOnLoad(this);
        }

        public virtual AdvanceAudioSource Play(string audioClipName)
        {
            // Returns null when effects are off, the name is empty, or no clip exists at that path
            // under Audio.
            if (!GameSave.SfxOn)
            {
                return null;
            }

            if (string.IsNullOrEmpty(audioClipName))
            {
                return null;
            }

            AudioClip clip = Resources.Load<AudioClip>(this.soundFolderPath + "/" + audioClipName);
            if (clip == null)
            {
                Debug.Log("AudioClip not found: " + audioClipName);
                return null;
            }
            return this.Play(clip);
        }

        /// <summary>
        /// Plays without checking SfxOn; only the name overload and PlaySFX check it.
        /// </summary>
        public virtual AdvanceAudioSource Play(AudioClip clip)
        {
            AdvanceAudioSource m_AdvanceAudioSource = this.gameObject.AddComponent<AdvanceAudioSource>();
            m_AdvanceAudioSource.InitWithAudioClip(clip);
            m_AdvanceAudioSource.BaseAudioSource.outputAudioMixerGroup = this.sfxMixer;
            m_AdvanceAudioSource.AudioSourceDidFinish += this.DestroyAudioSource;
            m_AdvanceAudioSource.Play();

            return m_AdvanceAudioSource;
        }

        protected virtual void DestroyAudioSource(AdvanceAudioSource audioSource)
        {
            // Removing the wrapper triggers its OnDestroy, which removes the AudioSource it added.
            Destroy(audioSource);
        }

        public virtual void Play(AdvanceAudioSource audioSource)
        {
            if (audioSource.IsBGM)
            {
                this.PlayBGM(audioSource);
            }
            else
            {
                this.PlaySFX(audioSource);
            }
        }

        protected virtual void PlayBGM(AdvanceAudioSource audioSource)
        {
            if (this.bgmAudioSource != null && this.bgmAudioSource != audioSource)
            {
                this.bgmAudioSource.Stop();
            }

            // The source becomes current even when music is off, so ToggleMusic(true) can later
            // start it through ResumeBGM.
            this.bgmAudioSource = audioSource;

            if (!GameSave.MusicOn)
            {
                return;
            }

            audioSource.Play();
        }

        protected virtual void PlaySFX(AdvanceAudioSource audioSource)
        {
            if (!GameSave.SfxOn)
            {
                return;
            }
            audioSource.Play();
        }

        public virtual void ResumeBGM()
        {
            if (this.bgmAudioSource)
            {
                this.Play(this.bgmAudioSource);
            }
        }

        public virtual void PauseBGM()
        {
            if (this.bgmAudioSource)
            {
                this.bgmAudioSource.Pause();
            }
        }

        public virtual void StopBGM()
        {

            if (this.bgmAudioSource)
            {
                this.bgmAudioSource.Stop();
            }
        }

        public virtual void ToggleMusic(bool isOn)
        {
            GameSave.MusicOn = isOn;
            if (isOn)
            {
                this.ResumeBGM();
            }
            else
            {
                this.StopBGM();
            }
        }

        public virtual void ToggleSFX(bool isOn)
        {
            // Only changes the flag: effects already playing continue, and later requests by name
            // or through PlaySFX return without playing.
            GameSave.SfxOn = isOn;
        }

        private void SwitchBGM(AdvanceAudioSource bgm)
        {
            // Increments first, then wraps: starting from 0, successive calls load bgm1, bgm2,
            // bgm3, bgm0, then bgm1 again.
            this.currentBGM = ++this.currentBGM % this.numOfBGM;
            bgm.BaseAudioSource.clip = Resources.Load<AudioClip>(this.soundFolderPath + @"/BGM/bgm" + this.currentBGM);
            bgm.Play();
        }
    }
}
