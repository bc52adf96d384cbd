/*
 * A toggle that swaps its target graphic's sprite between an active and an inactive sprite
 * whenever its value changes. It subscribes in OnEnable and unsubscribes in OnDisable, so the
 * listener is attached once per enable.
 */
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class SpriteToggle : Toggle
    {
        [SerializeField]
        protected Sprite m_ActiveSprite;
        [SerializeField]
        protected Sprite m_InactiveSprite;

        #region monobehaviour
        protected override void OnEnable()
        {
            base.OnEnable();
            onValueChanged.AddListener(SetSprite);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            onValueChanged.RemoveListener(SetSprite);
        }
        #endregion
        
        /// <summary>
        /// targetGraphic must be an Image; otherwise the cast gives null and setting the sprite
        /// throws.
        /// </summary>
        public void SetSprite(bool isOn)
        {
            (targetGraphic as Image).sprite = isOn ? m_ActiveSprite : m_InactiveSprite;
        }
    }
}
