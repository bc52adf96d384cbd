/*
 * Spins the object about z at rotateDegreesPerSecond while the animation plays, starting on each
 * enable; it stops at Duration unless that is -1.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UIAutoRotate : AnimationBasic
    {
        [SerializeField]
        private float rotateDegreesPerSecond;

        protected virtual void OnEnable()
        {
            this.Play();
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            transform.Rotate(new Vector3(0, 0, rotateDegreesPerSecond) * deltaTime);
        }

    }

}
