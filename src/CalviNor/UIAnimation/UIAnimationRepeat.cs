/*
 * Runs innerAnimation repeat times in a row by driving it by hand: Play turns off the inner's own
 * Update and starts it, and each AnimationUpdate passes the delta on. Duration is the inner
 * duration times repeat, so the base class stops both at the total; a repeat of -1 runs without
 * end.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UIAnimationRepeat : AnimationBasic
    {

        /// <summary>
        /// Input = -1 for infinite repeat.
        /// </summary>
        [SerializeField]
        protected int repeat;

        [SerializeField]
        protected AnimationBasic innerAnimation;

        protected int repeatCount = 0;

        public override void Play()
        {
            base.Play();
            this.repeatCount = 0;
            this.innerAnimation.AnimationUpdating = false;
            this.innerAnimation.PlayOnStart();
        }

        public override void Stop()
        {
            base.Stop();
            this.innerAnimation.Stop();
        }

        public override bool IsPlaying
        {
            get
            {
                return this.innerAnimation.IsPlaying;
            }
        }

        public override float Duration
        {
            get
            {
                if (this.repeat == -1)
                {
                    return -1;
                }
                return this.innerAnimation.Duration * this.repeat;
            }
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);

            var i = (int)(this.progress / this.innerAnimation.Duration);
            // i counts completed inner runs. With an inner duration of 0.5, progress at 0.45 plus
            // a delta of 0.15 gives i of 1, above repeatCount 0; the inner finishes after 0.05,
            // restarts, and takes the 0.1 left over.
            if (i > this.repeatCount)
            {
                var remainingTime = this.innerAnimation.UpdateProgress(deltaTime);
                this.innerAnimation.PlayOnStart();
                this.innerAnimation.UpdateProgress(remainingTime);
                this.repeatCount++;
            }
            else
            {
                this.innerAnimation.UpdateProgress(deltaTime);
            }
        }
    }
}
