/*
 * Plays sprites once at updatePeroid seconds each, showing the frame that progress has reached and
 * holding the last frame at the end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalviNor.UIAnimation
{
    [AddComponentMenu("Animation/UISpriteAnimation")]
    [RequireComponent(typeof(Image))]
    public class UISpriteAnimation : AnimationBasic
    {

        [SerializeField]
        private Sprite[] sprites;

        [SerializeField]
        protected float updatePeroid = 0.2f;

        protected Image animatingImage;

        private int spriteIndex = -1;

        protected override void Start()
        {
            // Duration must be set before base.Start, which may play at once; an empty sprites
            // array throws at sprites[0].
            duration = this.updatePeroid * this.sprites.Length;
            this.animatingImage = this.GetComponent<Image>();
            if (!this.animatingImage)
            {
                this.animatingImage = this.gameObject.AddComponent<Image>();
            }
            this.animatingImage.sprite = this.sprites[0];

            base.Start();
        }

        /// <summary>
        /// Stop and invoke OnAnimationCompleted event, even if non-playing
        /// </summary>
        public override void Stop()
        {
            base.Stop();
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            var i = (int)(this.progress / this.updatePeroid);
            // At the end progress equals Duration, which gives i equal to Length, so it is held at
            // the last frame. With a period of 0.2 and 4 sprites, progress 0.45 shows frame 2 and
            // 0.8 shows frame 3.
            if (i == this.sprites.Length) i = this.sprites.Length - 1;
            if (i != this.spriteIndex)
            {
                this.spriteIndex = i % this.sprites.Length;
                this.animatingImage.sprite = this.sprites[this.spriteIndex];
            }
        }
    }
}
