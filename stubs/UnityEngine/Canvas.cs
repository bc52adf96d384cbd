// Stand-ins for UnityEngine.Canvas and CanvasGroup: they hold the values the game reads back; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] float m_ReferencePixelsPerUnit = 100f;

        public float referencePixelsPerUnit { get => m_ReferencePixelsPerUnit; set => m_ReferencePixelsPerUnit = value; }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}
