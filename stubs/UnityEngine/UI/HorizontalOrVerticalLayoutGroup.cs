// Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup: children in a row or a column, spacing between them.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected float m_Spacing;

        public float spacing
        {
            get => m_Spacing;
            set => m_Spacing = value;
        }

        /// <summary>The engine works out the group's own minimum and preferred size here; nothing in the stand-in reads
        /// one, so the pass has nothing to store.</summary>
        protected void CalcAlongAxis(int axis, bool isVertical) { }

        /// <summary>Along the group's direction each child follows the last with spacing between; across it each
        /// starts at the padding. A child keeps its size unless a LayoutElement gives a preferred one.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            bool alongDirection = (axis == 1) == isVertical;
            float pos = GetStartOffset(axis, 0f);
            foreach (RectTransform child in rectChildren)
            {
                float size = PreferredSize(child, axis);
                SetChildAlongAxis(child, axis, pos, size);
                if (alongDirection) pos += size + m_Spacing;
            }
        }

        static float PreferredSize(RectTransform child, int axis)
        {
            LayoutElement element = child.GetComponent<LayoutElement>();
            float preferred = element == null ? -1f : axis == 0 ? element.preferredWidth : element.preferredHeight;
            return preferred >= 0f ? preferred : child.rect.size[axis];
        }
    }
}
