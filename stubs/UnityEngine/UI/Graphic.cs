// Stand-ins for UnityEngine.UI.Graphic (the base of every drawn UI part: its colour and rect), MaskableGraphic and
// CanvasUpdate.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        PreRender = 3
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public RectTransform rectTransform => transform as RectTransform;

        public Canvas canvas => GetComponentInParent<Canvas>();

        /// <summary>The engine rebuilds the mesh here before drawing; nothing is drawn, so there is nothing to rebuild.</summary>
        public virtual void Rebuild(CanvasUpdate update) { }
    }

    public abstract class MaskableGraphic : Graphic { }
}
