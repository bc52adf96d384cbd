// Stand-in for UnityEngine.UI.Selectable: the base of Button and Toggle (interactable, target graphic, pointer handlers).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        bool m_Interactable = true;
        // Graphic is abstract, so the wiring leaves this empty rather than adding a child; empty, the Graphic on the same
        // object is the target.
        [SerializeField]
        Graphic m_TargetGraphic;

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        public Graphic targetGraphic
        {
            get => m_TargetGraphic != null ? m_TargetGraphic : GetComponent<Graphic>();
            set => m_TargetGraphic = value;
        }

        public Image image
        {
            get => targetGraphic as Image;
            set => m_TargetGraphic = value;
        }

        public virtual bool IsInteractable() { return m_Interactable; }

        // In the engine these change the look of the pressed or hovered part; nothing is drawn here.
        public virtual void OnPointerDown(PointerEventData eventData) { }

        public virtual void OnPointerUp(PointerEventData eventData) { }

        public virtual void OnPointerEnter(PointerEventData eventData) { }

        public virtual void OnPointerExit(PointerEventData eventData) { }
    }
}
