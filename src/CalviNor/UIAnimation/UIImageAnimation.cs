/*
 * Swaps the Image sprite through sprites in a loop, one step each time the accumulated delta
 * reaches frameRate seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalviNor.UIAnimation
{
    [RequireComponent(typeof(Image))]
    public class UIImageAnimation : AnimatingUpdater
    {
        [SerializeField]
        protected Image imageSource;

        [SerializeField]
        protected Sprite[] sprites;

        [SerializeField]
        protected float frameRate = 0.2f;

        /// <summary>
        /// Starts at 0, so the first swap shows sprites[1 % Length], the second frame.
        /// </summary>
        private int index = 0;

        private float count;

        protected override void UpdateProgress(float deltaTime)
        {
            this.count += deltaTime;
            if (this.count >= this.frameRate)
            {
                this.index++;
                // Subtracting keeps the surplus: with frameRate 0.2, a count of 0.15 plus 0.1
                // gives one swap and leaves 0.05. At most one frame advances per call.
                this.count -= this.frameRate;
                this.imageSource.sprite = this.sprites[this.index % this.sprites.Length];
            }
        }
    }
}
