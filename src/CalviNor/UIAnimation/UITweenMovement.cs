/*
 * Moves the object by distance relative to where it stands when started: forward adds distance and
 * reverse subtracts it. Start calls are ignored while playing. When repeated, each run moves
 * another distance from where the last one ended.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UITweenMovement : UITweenAnimation
    {

        [SerializeField]
        private Vector3 distance = Vector3.zero;

        public Vector3 Distance
        {
            get
            {
                return this.distance;
            }

            set
            {
                this.distance = value;
            }
        }

        private Vector3 fromPosition, toPosition;

        public override void PlayForward()
        {
            if (!IsPlaying)
            {
                this.fromPosition = this.transform.localPosition;
                this.toPosition = this.fromPosition + this.distance;

                base.Play();
            }
        }

        public override void PlayReverse()
        {
            if (!IsPlaying)
            {
                this.fromPosition = this.transform.localPosition;
                this.toPosition = this.fromPosition - this.distance;
                base.Play();
            }
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            this.transform.localPosition = Vector3.Lerp(this.fromPosition, this.toPosition, this.animationCurve.Evaluate(this.progress / this.duration));
        }
    }
}
