/*
 * Tweens a uniform local scale, with every axis set to the same value, between from and to along
 * the curve.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UITweenScale : UITweenAnimation
    {
        [SerializeField]
        private float from = 1;

        [SerializeField]
        private float to;

        [SerializeField]
        private bool isPingPong = true;

        protected float fromScale, toScale;

        public override void PlayForward()
        {

            this.fromScale = this.from;
            this.toScale = this.to;
            base.Play();
        }

        public override void PlayReverse()
        {

            this.fromScale = this.to;
            this.toScale = this.from;
            base.Play();
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            this.transform.localScale = Vector3.one * Mathf.Lerp(this.fromScale, this.toScale, this.animationCurve.Evaluate(this.progress / this.duration));
        }

        public override void Stop()
        {
            base.Stop();
            // In ping-pong mode each finish swaps the ends and restarts, and the completion event
            // fires on every leg; a Stop before the end stops it.
            if (this.isPingPong && this.progress >= this.Duration)
            {
                // Only the working ends swap, not from and to, so a later PlayForward starts again
                // from the serialized from. The end check holds after a natural finish because
                // UpdateProgress sets progress to Duration before calling Stop.
                this.Swap(ref this.fromScale, ref this.toScale);
                // This is the base Play, which resets progress without touching the ends, so the
                // swap stays in effect.
                this.Play();
            }
        }

        private void Swap<T>(ref T a, ref T b)
        {
            var temp = a;
            a = b;
            b = temp;
        }

    }
}
