// Stand-in for UnityEngine.UI.ScrollRect: a drag moves the content, which then glides on and slows down.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        // A scroll view's content is a child of it: left empty by the layout, the wiring gives it one.
        [SerializeField]
        RectTransform m_Content;
        [SerializeField]
        bool m_Horizontal = true;
        [SerializeField]
        bool m_Vertical = true;
        [SerializeField]
        float m_DecelerationRate = 0.135f;

        Vector2 m_Velocity;
        bool m_Dragging;

        public RectTransform content
        {
            get => m_Content;
            set => m_Content = value;
        }

        public bool horizontal
        {
            get => m_Horizontal;
            set => m_Horizontal = value;
        }

        public bool vertical
        {
            get => m_Vertical;
            set => m_Vertical = value;
        }

        /// <summary>The part of the speed that is left after one second.</summary>
        public float decelerationRate
        {
            get => m_DecelerationRate;
            set => m_DecelerationRate = value;
        }

        /// <summary>Speed of the content, in units per second.</summary>
        public Vector2 velocity
        {
            get => m_Velocity;
            set => m_Velocity = value;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive()) return;
            m_Velocity = Vector2.zero;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive() || m_Content == null) return;
            Vector2 step = AlongAxes(eventData.delta);
            m_Content.anchoredPosition += step;
            float dt = Time.unscaledDeltaTime;
            if (dt > 0f) m_Velocity = step / dt;
        }

        public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

        /// <summary>Between drags the content moves on at its speed, which falls by decelerationRate each second.</summary>
        protected virtual void LateUpdate()
        {
            if (m_Dragging || m_Content == null || m_Velocity == Vector2.zero) return;
            float dt = Time.unscaledDeltaTime;
            m_Velocity = AlongAxes(m_Velocity) * Mathf.Pow(m_DecelerationRate, dt);
            if (m_Velocity.magnitude < 1f) m_Velocity = Vector2.zero;
            m_Content.anchoredPosition += m_Velocity * dt;
        }

        Vector2 AlongAxes(Vector2 v) { return new Vector2(m_Horizontal ? v.x : 0f, m_Vertical ? v.y : 0f); }
    }
}
