/*
 * Applies the current language's font and font-size offset to a TextMeshPro label each time
 * localization updates. On the first call it records the label's designed size, then sets size =
 * base + offset, so offsets never pile up.
 */
using UnityEngine;
using TMPro;

[DisallowMultipleComponent]
public class TMProFontSetter : FontSetter
{
    [SerializeField]
    protected TextMeshProUGUI textField;
    public TextMeshProUGUI TextField
    {
        get
        {
            if (textField == null)
            {
                textField = GetComponent<TextMeshProUGUI>();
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
        // A value of -1 means the base size has not been captured yet. Capturing it only once
        // keeps offsets from adding up: base 36 with offset -4 gives 32, and a later offset of 2
        // gives 38, not 34. With auto-sizing on, only the maximum size is changed.
        if (baseFontSize == -1)
        {
            isBestFit = TextField.enableAutoSizing;
            if (isBestFit) {
                    baseFontSize = TextField.fontSizeMax;
            } else {
                    baseFontSize = TextField.fontSize;
            }
        }

        if (isBestFit)
        {
            TextField.fontSizeMax = baseFontSize + CalviNor.Localization.instance.CurrentFontSizeOffset;
        }
        else
        {
            TextField.fontSize = baseFontSize + CalviNor.Localization.instance.CurrentFontSizeOffset;
        }
    }
}
