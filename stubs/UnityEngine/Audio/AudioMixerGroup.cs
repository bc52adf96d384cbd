// Stand-in for UnityEngine.Audio.AudioMixerGroup (an asset an AudioSource sends to): a blank placeholder.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup() { }
    }
}
