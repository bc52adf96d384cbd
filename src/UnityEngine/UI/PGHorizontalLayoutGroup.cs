/*
 * Horizontal layout that can work out spacing itself so that items of a set width fill the row
 * evenly, then lays out children as a normal horizontal group.
 */
namespace UnityEngine.UI
{
    public class PGHorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        [SerializeField]
        protected bool isAutoSpaceing;
        [SerializeField]
        protected float fixedWidth = 100;

        protected PGHorizontalLayoutGroup(){}

        public override void CalculateLayoutInputHorizontal()
        {
            if (isAutoSpaceing && rectChildren.Count > 1) {
                    // With a width of 400, fixedWidth 100 and 3 children, this gives (400 - 300) /
                    // 2 = 50. Negative results become 0.
                    spacing = Mathf.Max(0, (rectTransform.rect.size [0] - fixedWidth * rectChildren.Count) / (rectChildren.Count - 1));
                }

            base.CalculateLayoutInputHorizontal();
            // Spacing is set before this call, so the row's size calculation uses the new value.
            CalcAlongAxis(0, false);
        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1, false);
        }

        public override void SetLayoutHorizontal()
        {
            SetChildrenAlongAxis(0, false);
        }

        public override void SetLayoutVertical()
        {
            SetChildrenAlongAxis(1, false);
        }
    }
}
