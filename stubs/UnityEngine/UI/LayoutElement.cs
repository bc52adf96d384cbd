// Stand-in for UnityEngine.UI.LayoutElement: the preferred size a layout group gives its object (-1: none set).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        float m_PreferredWidth = -1f;
        [SerializeField]
        float m_PreferredHeight = -1f;

        public virtual float preferredWidth
        {
            get => m_PreferredWidth;
            set => m_PreferredWidth = value;
        }

        public virtual float preferredHeight
        {
            get => m_PreferredHeight;
            set => m_PreferredHeight = value;
        }
    }
}
