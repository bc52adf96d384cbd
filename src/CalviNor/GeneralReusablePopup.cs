/*
 * Fills a popup prefab's frame size, title, description and up to three buttons from the parameter
 * table, hiding any part the table leaves out. InitPopup first rewires every button to close the
 * popup, then SetButton adds each ButtonFormat's label key, action and placement. Because
 * instances are reused, the frame's prefab size is captured once and restored whenever a later
 * table has no FrameSize.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalviNor
{
    public class GeneralReusablePopup : SimplePopup
    {
        [SerializeField]
        protected RectTransform popupFrame;
        [SerializeField]
        protected Text titleText;
        [SerializeField]
        protected Text descriptionText;
        [SerializeField]
        protected Button confirmButton;
        [SerializeField]
        protected Button dismissButton;
        [SerializeField]
        protected Button crossButton;

        private bool isUsed;
        /// <summary>
        /// The size the frame had on first use, before any FrameSize parameter was applied.
        /// </summary>
        private Vector2 popupFrameSize;

        protected virtual void Restore()
        {
            // Clears listeners left from a previous use so actions don't pile up, leaving Close as
            // each button's only handler.
            if (confirmButton)
            {
                confirmButton.onClick.RemoveAllListeners();
                confirmButton.onClick.AddListener(Close);
            }
            if (dismissButton)
            {
                dismissButton.onClick.RemoveAllListeners();
                dismissButton.onClick.AddListener(Close);
            }
            if (crossButton)
            {
                crossButton.onClick.RemoveAllListeners();
                crossButton.onClick.AddListener(Close);
            }
        }

        protected override void InitPopup()
        {
            base.InitPopup();
            if (popupFrame)
            {
                if (!isUsed)
                {
                    // Recorded only once, so sizes passed by earlier uses never become the
                    // default.
                    popupFrameSize = popupFrame.GetSize();
                    isUsed = true;
                }

                if (parameters.ContainsKey(PopupProperty.FrameSize))
                {
                    popupFrame.SetSize((Vector2)parameters[PopupProperty.FrameSize]);
                }
                else
                {
                    popupFrame.SetSize(popupFrameSize);
                }
            }

            Restore();

            if (titleText)
            {
                if (parameters.ContainsKey(PopupProperty.Title))
                {
                    titleText.transform.parent.gameObject.SetActive(true);
                    titleText.text = Localization.Get((string)parameters[PopupProperty.Title]);
                }
                else
                {
                    // Hides the title's parent object rather than the text alone.
                    titleText.transform.parent.gameObject.SetActive(false);
                }
            }
            if (descriptionText)
            {
                if (parameters.ContainsKey(PopupProperty.Description))
                {
                    // The description parameter is a localization key, not display text.
                    descriptionText.gameObject.SetActive(true);
                    descriptionText.text = Localization.Get((string)parameters[PopupProperty.Description]);
                }
                else
                {
                    descriptionText.gameObject.SetActive(false);
                }
            }
            
            // Runs after Restore, so each button's Close listener comes first and a custom action
            // runs after the popup has started closing.
            SetButton(confirmButton, PopupProperty.ConfirmButton);
            SetButton(dismissButton, PopupProperty.DismissButton);
            SetButton(crossButton, PopupProperty.CrossButton);
        }

        protected virtual void SetButton(Button button, PopupProperty key)
        {
            if (button)
            {
                if (parameters.ContainsKey(key))
                {
                    button.gameObject.SetActive(true);
                    ButtonFormat bf = (ButtonFormat)parameters[key];

                    if (!string.IsNullOrEmpty(bf.ButtonText))
                    {
                        // The label is changed through the child Localize key, so ButtonText must
                        // be a localization key.
                        button.GetComponentInChildren<Localize>().Key = bf.ButtonText;
                    }
                    if (bf.ButtonAction != null)
                    {
                        button.onClick.AddListener(bf.ButtonAction.Invoke);
                    }
                    // Custom means the prefab position is kept. Any other value moves the button
                    // to that anchor plus AlignOffset, for example BottomCenter raised by (0,
                    // 100).
                    if (bf.AlignmentMethod != SpriteAlignment.Custom)
                    {
                        (button.transform as RectTransform).SetAlignment(bf.AlignmentMethod, bf.AlignOffset, bf.IsAutoPivot);
                    }
                }
                else
                {
                    // Buttons absent from the table are hidden; present ones are re-activated
                    // because a reused instance may have hidden them.
                    button.gameObject.SetActive(false);
                }
            }
        }
    }
}
