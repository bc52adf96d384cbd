/*
 * Adds a CanvasGroup alpha fade to the popup slide, sharing its curve value. Fading in heads to
 * alpha 1 and fading out to 0, in both cases from whatever alpha the group has; ResetPosition also
 * hides the group.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    [RequireComponent(typeof(CanvasGroup))]
    public class UITweenFadeCrossAnimation : UITweenPopupAnimation
    {
        private CanvasGroup targetCanvasGroup;

        public CanvasGroup TargetCanvasGroup
        {
            get
            {
                if (this.targetCanvasGroup == null)
                {
                    this.targetCanvasGroup = this.gameObject.GetComponent<CanvasGroup>();
                }
                return this.targetCanvasGroup;
            }
        }

        private float fromAlpha;

        private float targetAlpha;

        private float targetDif;

        public override void ResetPosition()
        {
            base.ResetPosition();
            this.TargetCanvasGroup.alpha = 0;
        }

        protected override void SetAnimation(AnimationCurve curve, float duration, Vector3 from, Vector3 to, bool isIn)
        {
            base.SetAnimation(curve, duration, from, to, isIn);
            if (isIn)
            {
                this.targetAlpha = 1;
            }
            else
            {
                this.targetAlpha = 0;
            }
            this.fromAlpha = this.TargetCanvasGroup.alpha;
            // Starting from the current alpha lets a fade interrupted midway continue from there.
            // Fading in from 0.3 gives a difference of 0.7, so a curve value of 0.5 shows 0.65.
            this.targetDif = this.targetAlpha - this.fromAlpha;
        }

        public override void AnimationUpdate(float deltaTime)
        {
            // The base update must run first, because it computes progressInPercentage.
            base.AnimationUpdate(deltaTime);
            this.TargetCanvasGroup.alpha = this.fromAlpha + (this.targetDif * this.progressInPercentage);
        }
    }
}
