/*
 * A table cell with no data of its own. Its only action opens the weapon list popup and plays the
 * click sound.
 */
using UnityEngine.UI;
using UnityEngine;
using CalviNor;

public class WeaponCell : GameTableViewCell
{
    public override void UpdateInformations()
    {
        // Don't have it
    }

    public override void UpdateProgressiveInformations()
    {
        // Don't have it
    }

    public void ShowWeaponListPopup()
    {
        WeaponListHandler.Instance.ShowWeaponListPopup();
        SoundManager.Instance.Play("UIButtonClick");
    }
}
