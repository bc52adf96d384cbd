/*
 * Legacy UI Text version of Localize: it writes the translated or formatted string for the key
 * into the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalviNor
{
    [RequireComponent(typeof(Text))]
    public class UILocalize : Localize
    {
        [SerializeField]
        protected Text textField;
        public Text TextField
        {
            get
            {
                if(textField == null){
                    textField = GetComponent<Text>();
                }

                return textField;
            }
        }

        protected override void TextSetter(){
            if (TextField)
            {
                // The serialized field is passed by ref, and Localization fills in its text. A
                // missing Text component skips the update.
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
