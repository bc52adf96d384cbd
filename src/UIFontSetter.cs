/*
 * Applies the current language's font and font-size offset to a legacy UI Text label. The size is
 * computed from a base captured on the first call, so repeated updates don't stack offsets.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(Text))]
public class UIFontSetter : FontSetter
{
    [SerializeField]
    protected Text textField;
    public Text TextField
    {
        get
        {
            if (textField == null)
            {
                textField = GetComponent<Text>();
            }

            return textField;
        }
    }

    public override void OnLocalize()
    {
        SetFontSize();
        CalviNor.Localization.SetFont(TextField);
    }

    public override void SetFontSize()
    {
        if (baseFontSize == -1)
        {
            // With best fit on, the offset moves the best-fit upper limit and leaves fontSize
            // alone. The (int) cast below drops any fraction of the stored base, because Text
            // sizes are whole numbers.
            isBestFit = TextField.resizeTextForBestFit;
            if (isBestFit) {
                    baseFontSize = TextField.resizeTextMaxSize;
            } else {
                    baseFontSize = TextField.fontSize;
            }
        }

        if (isBestFit)
        {
            TextField.resizeTextMaxSize = (int)baseFontSize + CalviNor.Localization.instance.CurrentFontSizeOffset;
        }
        else
        {
            TextField.fontSize = (int)baseFontSize + CalviNor.Localization.instance.CurrentFontSizeOffset;
        }
    }
}
