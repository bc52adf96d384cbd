/*
 * Fades the color of the Graphic on this object from from to to, or back, along the curve. The
 * Graphic is looked up on first use. With alphaOnly set, that first lookup replaces the red, green
 * and blue of both ends with the Graphic's current color, keeping only their alphas. PlayForward
 * and PlayReverse do nothing without a Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalviNor.UIAnimation
{
    public class UITweenColor : UITweenAnimation
    {
        [SerializeField]
        protected Color from = Color.white;

        [SerializeField]
        protected Color to = Color.white;

        [SerializeField]
        protected bool alphaOnly = false;

        private Graphic objectMaterial;

        public Graphic ObjectMaterial
        {
            get
            {
                if (this.objectMaterial == null)
                {
                    this.objectMaterial = GetComponent<Graphic>();
                    if (this.alphaOnly && this.objectMaterial)
                    {
                        var objectColor = this.objectMaterial.color;
                        // A Graphic color of (1, 0, 0, 1) with end alphas 0 and 1 gives ends (1,
                        // 0, 0, 0) and (1, 0, 0, 1). This happens only once, so later RGB changes
                        // are painted over while tweening.
                        this.from = new Color(objectColor.r, objectColor.g, objectColor.b, this.from.a);
                        this.to = new Color(objectColor.r, objectColor.g, objectColor.b, this.to.a);
                    }
                }
                return this.objectMaterial;
            }

        }

        private Color fromColor, toColor;

        public override void PlayForward()
        {
            if (this.ObjectMaterial)
            {
                this.fromColor = this.from;
                this.toColor = this.to;
                base.Play();
            }

        }

        public override void PlayReverse()
        {
            if (this.ObjectMaterial)
            {
                this.fromColor = this.to;
                this.toColor = this.from;
                base.Play();
            }
        }

        public override void AnimationUpdate(float deltaTime)
        {
            base.AnimationUpdate(deltaTime);
            this.ObjectMaterial.color = Color.Lerp(this.fromColor, this.toColor, this.animationCurve.Evaluate(this.progress / this.duration));
        }

    }

}
