/*
 * Turns the object by rotateByDegree from its current world rotation, adding it going forward and
 * subtracting it going back. It interpolates Euler angles and rebuilds the rotation each frame.
 */
using UnityEngine;

namespace CalviNor.UIAnimation
{
    public class UITweenRotate : UITweenAnimation
    {
        [SerializeField]
        protected Vector3 rotateByDegree;

        protected Vector3 rotateFrom, rotateTo;
        
        public override void Stop()
        {
            base.Stop();
        }

        public override void PlayForward()
        {

            // Starting from the current rotation means a restart mid-run begins from the partial
            // turn, not from the original angle.
            this.rotateFrom = this.transform.rotation.eulerAngles;
            this.rotateTo = this.rotateFrom + this.rotateByDegree;
            base.Play();
        }

        public override void PlayReverse()
        {

            this.rotateFrom = this.transform.rotation.eulerAngles;
            this.rotateTo = this.rotateFrom - this.rotateByDegree;
            base.Play();
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            var tempRotation = Vector3.Lerp(this.rotateFrom, this.rotateTo, this.animationCurve.Evaluate(this.progress / this.duration));
            this.transform.rotation = Quaternion.Euler(tempRotation);
        }
    }
}
