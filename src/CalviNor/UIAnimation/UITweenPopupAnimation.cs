/*
 * Slides a RectTransform's anchored position between fadeInFrom and targetPosition. FadeIn tweens
 * from where it stands to targetPosition with the fade-in curve and duration; FadeOut tweens from
 * where it stands back to fadeInFrom with the fade-out ones. SetAnimation stores the start,
 * difference, curve, duration and direction before playing, and Stop raises the fade-in or
 * fade-out event after the shared completion event. fixedX and fixedY freeze an axis both in the
 * slide and in ResetPosition. Start it through FadeIn or FadeOut, because AnimationUpdate reads a
 * curve that only they set.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CalviNor.UIAnimation
{
    public class UITweenPopupAnimation : AnimationBasic
    {

        [SerializeField]
        protected AnimationCurve fadeInCurve = new AnimationCurve(new[] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });

        public void SetInitStatus(bool resetPositionOnEnable, bool resetOnce)
        {
            this.resetPositionOnEnable = resetPositionOnEnable;
            // Sets the same flags OnEnable reads, so the change takes effect on the next enable.
            this.resetOnce = resetOnce;
        }

        [SerializeField]
        protected Vector3 fadeInFrom;

        [SerializeField]
        protected Vector3 targetPosition;

        [SerializeField]
        protected float fadeInDuration = 0.5f;

        [SerializeField]
        protected bool resetPositionOnEnable = false;

        [SerializeField]
        protected bool resetOnce = false;

        [SerializeField]
        protected bool fixedX = false;

        [SerializeField]
        protected bool fixedY = false;

        private RectTransform targetRectTransform;

        public RectTransform TargetRecTransform
        {
            get
            {
                if (this.targetRectTransform == null)
                {
                    this.targetRectTransform = this.gameObject.GetComponent<RectTransform>();
                }
                return this.targetRectTransform;
            }
        }

        [SerializeField]
        protected AnimationCurve fadeOutCurve = new AnimationCurve(new[] { new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f) });

        [SerializeField]
        protected float fadeOutDuration = 0.5f;

        private AnimationCurve actingCurve;

        [SerializeField]
        protected UnityEvent onFadeInCompleted;

        [SerializeField]
        protected UnityEvent onFadeOutCompleted;

        public UnityEvent OnFadeInCompleted
        {
            get
            {
                return this.onFadeInCompleted;
            }
        }

        public UnityEvent OnFadeOutCompleted
        {
            get
            {
                return this.onFadeOutCompleted;
            }
        }

        protected virtual void OnEnable()
        {
            if (this.resetPositionOnEnable)
            {
                this.ResetPosition();
                if (this.resetOnce)
                {
                    // With resetOnce, clearing the flag here limits the reset to the first enable.
                    this.resetPositionOnEnable = false;
                }
            }
        }

        public virtual void ResetPosition()
        {
            // Starts at fadeInFrom but keeps the current x or y on a fixed axis, so a later FadeIn
            // moves only the free axes.
            var resetPosition = this.fadeInFrom;
            if (this.fixedX)
            {
                resetPosition.x = this.TargetRecTransform.anchoredPosition3D.x;
            }
            if (this.fixedY)
            {
                resetPosition.y = this.TargetRecTransform.anchoredPosition3D.y;
            }
            TargetRecTransform.anchoredPosition3D = resetPosition;
        }

        public virtual void FadeIn()
        {
            this.SetAnimation(this.fadeInCurve, this.fadeInDuration, this.TargetRecTransform.anchoredPosition3D, this.targetPosition, true);
        }

        public virtual void FadeOut()
        {
            this.SetAnimation(this.fadeOutCurve, this.fadeOutDuration, this.TargetRecTransform.anchoredPosition3D, this.fadeInFrom, false);
        }

        private Vector3 dif;

        private float startTime;

        private bool isIn;

        private Vector3 targetFrom;

        protected virtual void SetAnimation(AnimationCurve curve, float duration, Vector3 from, Vector3 to, bool isIn)
        {
            this.progress = 0;
            this.dif = to - from;
            this.targetFrom = from;
            this.actingCurve = curve;
            // Writing duration replaces the value the base class checks for the end, so the shared
            // field holds the duration of the last fade started.
            this.duration = duration;
            this.isIn = isIn;

            if (this.fixedX)
            {
                // Zeroing a difference component keeps that axis at its start value throughout.
                this.dif.x = 0;
            }
            if (this.fixedY)
            {
                this.dif.y = 0;
            }

            base.Play();
        }

        protected float progressInPercentage = 0;

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            // Uses the curve value at the fraction of time elapsed. From (0, -100, 0) to (0, 0, 0)
            // over 0.5 s with the default straight curve, progress 0.25 places the object at (0,
            // -50, 0).
            this.progressInPercentage = this.actingCurve.Evaluate(this.progress / this.duration);
            TargetRecTransform.anchoredPosition3D = (this.targetFrom + (this.progressInPercentage * this.dif));
        }

        public override void Stop()
        {
            base.Stop();
            // isIn starts false, so a Stop before any fade raises the fade-out event.
            if (this.isIn)
            {
                if (this.onFadeInCompleted != null)
                {
                    this.onFadeInCompleted.Invoke();
                }
            }
            else
            {
                if (this.onFadeOutCompleted != null)
                {
                    this.onFadeOutCompleted.Invoke();
                }
            }
        }
    }
}
