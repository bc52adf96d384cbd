/*
 * Base for time-driven animations. Play resets progress and starts the clock, and Update feeds a
 * per-frame delta into UpdateProgress, which adds to progress and calls the AnimationUpdate hook
 * that subclasses override. Stop ends the run and raises onAnimationCompleted. Progress counts
 * seconds from 0 to Duration, and a Duration of -1 never ends. Clearing AnimationUpdating leaves
 * Update idle, so another animation can drive this one by calling UpdateProgress itself.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CalviNor.UIAnimation
{
    public abstract class AnimationBasic : MonoBehaviour
    {

        [SerializeField]
        protected UnityEvent onAnimationCompleted;

        public virtual void Play()
        {
            // Resetting the real-time mark keeps the first unscaled delta from covering the time
            // before Play.
            this.lastRealTime = Time.realtimeSinceStartup;
            this.progress = 0;
            this.isPlaying = true;
        }

        public virtual void Stop()
        {
            this.isPlaying = false;
            // Fires on every Stop, including a Stop on an animation that was not playing.
            if (this.onAnimationCompleted != null)
            {
                this.onAnimationCompleted.Invoke();
            }
        }

        protected float progress = 0;

        private bool isPlaying = false;

        private float lastRealTime = 0;

        [SerializeField]
        protected float duration = 0.5f;

        [SerializeField]
        protected bool ignoreTimescale = false;

        protected bool animationUpdating = true;

        [SerializeField]
        protected bool playOnStart = false;

        public bool IgnoreTimescale
        {
            get
            {
                return this.ignoreTimescale;
            }

            set
            {
                if (value)
                {
                    // Taking a fresh mark when switching on keeps the next unscaled delta from
                    // including all the time since the previous mark.
                    this.lastRealTime = Time.realtimeSinceStartup;
                }
                this.ignoreTimescale = value;
            }
        }

        public float Progress
        {
            get
            {
                return this.progress;
            }
        }

        public bool AnimationUpdating
        {
            get
            {
                return this.animationUpdating;
            }

            set
            {
                this.animationUpdating = value;
            }
        }

        public virtual float Duration
        {
            get
            {
                return this.duration;
            }

            set
            {
                this.duration = value;
            }
        }

        public virtual bool IsPlaying
        {
            get
            {
                return this.isPlaying;
            }
        }

        public UnityEvent OnAnimationCompleted
        {
            get
            {
                return this.onAnimationCompleted;
            }
        }

        protected virtual void Start()
        {
            if (this.playOnStart)
            {
                this.PlayOnStart();
            }
        }

        /// <summary>
        /// Derived class should override this function if it requires customization when play on start
        /// </summary>
        public virtual void PlayOnStart()
        {
            this.Play();
        }

        private void Update()
        {
            if (this.isPlaying && this.animationUpdating)
            {
                var deltaTime = Time.deltaTime;
                // Unscaled mode measures real time between frames, so the animation keeps running
                // while Time.timeScale is 0.
                if (this.ignoreTimescale)
                {
                    deltaTime = Time.realtimeSinceStartup - this.lastRealTime;
                    this.lastRealTime = Time.realtimeSinceStartup;
                }
                this.UpdateProgress(deltaTime);
            }
        }

        /// <summary>
        /// Update the progress logic.
        /// </summary>
        /// <returns>The time left over after the animation ended.</returns>
        /// <param name="deltaTime">Delta time.</param>
        public virtual float UpdateProgress(float deltaTime)
        {
            // The last step is clipped to end exactly at Duration, so AnimationUpdate sees
            // progress / Duration of 1 before Stop. With Duration 0.5, progress 0.45 and delta
            // 0.1, it animates 0.05, stops, and returns 0.05 for a caller to carry into a next
            // run.
            if (this.progress + deltaTime > this.Duration && this.Duration != -1)
            {
                var animationDeltaTime = this.Duration - this.progress;
                this.progress = this.Duration;
                this.AnimationUpdate(animationDeltaTime);
                this.Stop();
                return deltaTime - animationDeltaTime;
            }
            this.progress += deltaTime;
            this.AnimationUpdate(deltaTime);
            return 0;
        }

        /// <summary>
        /// The animation update logic.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        public virtual void AnimationUpdate(float deltaTime)
        {
        }
    }
}
