/*
 * Base for tweens that run forward or backward along animationCurve; play-on-start and each repeat
 * restart use the forward direction. The default curve has both tangents at 1, so it rises in a
 * straight line from 0 to 1.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public abstract class UITweenAnimation : AnimationBasic
    {
        [SerializeField]
        protected AnimationCurve animationCurve = new AnimationCurve(new[] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });

        public abstract void PlayForward();

        public abstract void PlayReverse();

        protected override void Start()
        {
            base.Start();
        }

        public override void PlayOnStart()
        {
            this.PlayForward();
        }

        public override void Stop()
        {
            base.Stop();
        }
    }
}
