/*
 * Repeats an inner tween and turns it round at each boundary: after leg 0 it plays reversed, after
 * leg 1 forward, and so on, carrying leftover time into the new leg. It replaces the base restart
 * logic rather than calling it. innerAnimation must be a UITweenAnimation; any other type makes
 * the cast null and the call throw.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UIAnimationPingPong : UIAnimationRepeat
    {
        public override void AnimationUpdate(float deltaTime)
        {
            var i = (int)(this.progress / this.innerAnimation.Duration);
            if (i > this.repeatCount)
            {
                var remainingTime = this.innerAnimation.UpdateProgress(deltaTime);
                if (this.repeatCount % 2 == 0)
                {
                    (this.innerAnimation as UITweenAnimation).PlayReverse();
                }
                else
                {
                    (this.innerAnimation as UITweenAnimation).PlayForward();
                }
                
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
