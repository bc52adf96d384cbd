// Stand-ins for UnityEngine.Animator, AnimatorStateInfo and RuntimeAnimatorController: the animator holds the state
// it was told to play and its triggers; no clip runs and no animation event is raised.
using System.Collections.Generic;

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

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        int stateHash;
        readonly HashSet<string> triggers = new HashSet<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }

        public void Play(string stateName) { stateHash = Hash(stateName); }

        public void Play(int stateNameHash, int layer, float normalizedTime) { stateHash = stateNameHash; }

        public void CrossFade(string stateName, float transitionDuration) { stateHash = Hash(stateName); }

        public void SetTrigger(string name) { triggers.Add(name); }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(stateHash); }

        /// <summary>A fixed hash of a state name (FNV-1a), the same in every run.</summary>
        static int Hash(string name)
        {
            uint h = 2166136261u;
            foreach (char c in name ?? "") h = (h ^ c) * 16777619u;
            return (int)h;
        }
    }
}
