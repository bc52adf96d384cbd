// Stand-in for UnityEngine.UI.Image: the sprite, colour and fill that the game sets and reads back.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField]
        Sprite m_Sprite;
        [SerializeField]
        float m_FillAmount = 1f;
        [SerializeField]
        bool m_FillClockwise = true;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        public bool fillClockwise
        {
            get => m_FillClockwise;
            set => m_FillClockwise = value;
        }

        // The sprites are blank placeholders without a pixel size, so an image with a sprite takes the size its rect
        // has as the sprite's own size.
        public virtual float preferredWidth => m_Sprite == null ? 0f : rectTransform.rect.width;

        public virtual float preferredHeight => m_Sprite == null ? 0f : rectTransform.rect.height;

        /// <summary>Would size the rect to the sprite's pixels; a placeholder sprite has none, so the rect keeps its size.</summary>
        public virtual void SetNativeSize() { }
    }
}
