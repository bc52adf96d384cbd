// Stand-in for UnityEngine.ParticleSystem (the old API the game calls): holds its duration, start lifetime and
// play state; no particle is made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>Seconds; a layout may set them as "m_Duration" and "m_StartLifetime".</summary>
        [SerializeField] float m_Duration = 5f;
        [SerializeField] float m_StartLifetime = 5f;
        bool playing;

        public float duration => m_Duration;

        public float startLifetime { get => m_StartLifetime; set => m_StartLifetime = value; }

        /// <summary>True after Play until Stop.</summary>
        public bool isPlaying => playing;

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }
}
