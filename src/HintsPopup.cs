/*
 * Generic popup that also shows the Sprite passed under Image at its native pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintsPopup : CalviNor.GeneralReusablePopup
{
    [SerializeField]
    protected Image image;

    protected override void InitPopup()
    {
        base.InitPopup();
        image.sprite = (Sprite)parameters[PopupProperty.Image];
        image.SetNativeSize();
    }
}
