/*
 * A table cell with no data to show: both refresh hooks do nothing, and a click queues the
 * customization popup through the popup manager.
 */
using CalviNor;
using UnityEngine.UI;

public class CustomizationCell : GameTableViewCell
{
    public override void UpdateProgressiveInformations()
    {
    }

    public override void UpdateInformations()
    {
    }

    public void OnClick()
    {
        System.Collections.Hashtable setting = new System.Collections.Hashtable();
        setting[PopupProperty.Prefab] = PopupManager.Instance.GetPopupPrefab(PopupPrefab.CustomizationPopup);

        PopupManager.Instance.AddPopupToQueueAndShow(setting);
    }
}
