/*
 * Tweens the local position between the fixed points from and to, or back. Unlike UITweenMovement
 * it has no playing check, so a new start mid-run jumps to the start point.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UITweenPosition : UITweenAnimation
    {

        [SerializeField]
        private Vector3 from = Vector3.zero;

        [SerializeField]
        private Vector3 to = Vector3.zero;

        protected Vector3 fromPosition, toPosition;

        public override void PlayForward()
        {

            this.fromPosition = this.from;
            this.toPosition = this.to;
            base.Play();
        }

        public override void PlayReverse()
        {

            this.fromPosition = this.to;
            this.toPosition = this.from;
            base.Play();
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            // Vector3.Lerp clamps its factor to [0, 1], so curve values outside that range hold at
            // the ends.
            this.transform.localPosition = Vector3.Lerp(this.fromPosition, this.toPosition, this.animationCurve.Evaluate(this.progress / this.duration));
        }
    }
}
