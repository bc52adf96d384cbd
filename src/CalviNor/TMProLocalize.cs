/*
 * TextMeshPro version of Localize: it writes the translated or formatted string for the key into
 * the TextMeshProUGUI on the same object.
 */
using UnityEngine;
using TMPro;

namespace CalviNor
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TMProLocalize : Localize
    {
        [SerializeField]
        protected TextMeshProUGUI textField;
        public TextMeshProUGUI TextField
        {
            get
            {
                if(textField == null){
                    textField = GetComponent<TextMeshProUGUI>();
                }

                return textField;
            }
        }

        protected override void TextSetter(){
            if (TextField)
            {
                // The serialized field is passed by ref to Localization, which fills in the text.
                // A missing text component skips the write.
                Localization.SetText(key, ref textField);
            }
        }

        protected override void TextSetterWithParameters(){
            if (TextField)
            {
                Localization.SetTextWithParameters(key, ref textField, parameters);
            }
        }
    }
}
