// Stand-in for UnityEngine.UI.LayoutGroup: the base of the groups that place their active children (padding, helpers).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // The engine runs the passes below whenever the layout changes; here they run only when code calls them (the game's
    // scripts read no child positions back).
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField]
        protected RectOffset m_Padding = new RectOffset();

        protected DrivenRectTransformTracker m_Tracker;

        readonly List<RectTransform> m_RectChildren = new List<RectTransform>();

        public RectOffset padding
        {
            get => m_Padding;
            set => m_Padding = value;
        }

        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>The active children that the group places, in sibling order, as of the last horizontal input pass.</summary>
        protected List<RectTransform> rectChildren => m_RectChildren;

        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            foreach (Transform child in transform)
            {
                var rect = child as RectTransform;
                if (rect != null && child.gameObject.activeInHierarchy) m_RectChildren.Add(rect);
            }
            m_Tracker.Clear();
        }

        public abstract void CalculateLayoutInputVertical();

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        /// <summary>Where the children start on an axis: the stand-in aligns them to the upper left, so the space they
        /// need does not move them.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            return axis == 0 ? m_Padding.left : m_Padding.top;
        }

        /// <summary>Places a child at pos from the group's left (axis 0) or top (axis 1) edge with the given size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            rect.anchorMin = Vector2.up;
            rect.anchorMax = Vector2.up;
            Vector2 sizeDelta = rect.sizeDelta;
            sizeDelta[axis] = size;
            rect.sizeDelta = sizeDelta;
            Vector2 position = rect.anchoredPosition;
            position[axis] = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1f - rect.pivot.y);
            rect.anchoredPosition = position;
        }
    }
}
