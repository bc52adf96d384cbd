// Stand-ins for UnityEngine.Animator, AnimatorStateInfo and RuntimeAnimatorController. The animator plays the state it
// is told to (Play, CrossFade, or a trigger of the same name) on the frame clock. What the missing animation clips held
// comes from the layout: per state its length (one second unless given), whether it loops, the state that follows, and
// its animation events, each a function called by name on the animator's object at a time in the clip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
    }

    public struct AnimatorStateInfo
    {
        readonly int hash;

        internal AnimatorStateInfo(int hash) { this.hash = hash; }

        public int shortNameHash => hash;
    }

    [Serializable]
    public class AnimationClipData
    {
        public string state;
        public float length = 1f;
        public bool loop;
        public string next;
        public List<AnimationEventData> events = new List<AnimationEventData>();
    }

    [Serializable]
    public class AnimationEventData
    {
        public float time;
        public string function;
        public string parameter;
    }

    public class Animator : MonoBehaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        [SerializeField] List<AnimationClipData> m_Clips = new List<AnimationClipData>();
        [SerializeField] string m_DefaultState;

        AnimationClipData clip;
        int stateHash;
        float clipTime;

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }

        void OnEnable()
        {
            if (clip == null && !string.IsNullOrEmpty(m_DefaultState)) Play(m_DefaultState);
        }

        public void Play(string stateName) { Enter(stateName); }

        public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimationClipData c = m_Clips.FirstOrDefault(x => Hash(x.state) == stateNameHash);
            if (c != null) Enter(c.state);
            else stateHash = stateNameHash;
        }

        public void CrossFade(string stateName, float transitionDuration) { Enter(stateName); }

        public void SetTrigger(string name) { Enter(name); }

        public void ResetTrigger(string name) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateHash);
        }

        void Enter(string stateName)
        {
            stateHash = Hash(stateName);
            clip = m_Clips.FirstOrDefault(c => c.state == stateName);
            clipTime = 0f;
        }

        void Update()
        {
            if (clip == null) return;
            float from = clipTime;
            clipTime += Time.deltaTime;
            AnimationClipData playing = clip;
            foreach (AnimationEventData e in playing.events)
                if ((from == 0f ? e.time >= 0f : e.time > from + 1e-5f) && e.time <= clipTime + 1e-5f)
                    gameObject.SendMessage(e.function, e.parameter);
            if (clip != playing || clipTime < playing.length - 1e-5f) return;
            if (playing.loop) clipTime -= playing.length;
            else if (!string.IsNullOrEmpty(playing.next)) Enter(playing.next);
            else clip = null;
        }

        /// <summary>A fixed hash of a state name (FNV-1a), the same in every run.</summary>
        static int Hash(string name)
        {
            uint h = 2166136261u;
            foreach (char c in name ?? "") h = (h ^ c) * 16777619u;
            return (int)h;
        }
    }
}
