/*
 * Adds a uniform scale to the base cross-fade tween: each update scales the target RectTransform
 * by scalePath at the current progress, and Stop raises a static event once the base stop has run.
 */
using UnityEngine;

namespace CalviNor
{
    namespace UIAnimation
    {
        public class UITweenResizeAnimation : UITweenFadeCrossAnimation
        {
            [SerializeField]
            protected AnimationCurve scalePath = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1f, 1, 1, 0));

            public static event MethodVoid OnAnimationEnd;//For notify sequence, they would need to overwrite this

            public override void AnimationUpdate(float deltaTime)
            {
                base.AnimationUpdate(deltaTime);
                // The default curve's tangents make it a straight line, so progress 0.5 gives a
                // scale of 0.5 on all three axes.
                TargetRecTransform.localScale = Vector3.one * scalePath.Evaluate(progressInPercentage);
            }

            public override void Stop()
            {
                base.Stop();
                // The event is static, so a subscriber hears the stop of any resize animation, not
                // just one instance.
                if (OnAnimationEnd != null)
                {
                    OnAnimationEnd();
                }
            }
        }
    }
}
