/*
 * A prestige popup that fills its texts from the popup parameters and DataCenter, enables
 * scrolling while shown and starts a prestige on confirm only when time travel is unlocked. The
 * optional fields are null-checked, so a prefab may leave them unset.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class PrestigePopup : SimplePopup
{
    [SerializeField]
    private Text[] dataTexts;

    [SerializeField]
    private Text conditionText;

    [SerializeField]
    private Text potionText;

    [SerializeField]
    private ScrollRectHandler scrollRectHandler;

    [SerializeField]
    StatusSetter[] buttonImageSetter;

    protected override void InitPopup()
    {
        base.InitPopup();
        if (potionText != null)
        {
            potionText.text = string.Format(Localization.Get("txt_time_travel_potion"), "" + DataCenter.Instance.TimeTravelPotion);
        }
        for (int i = 0; i < dataTexts.Length; i++)
        {
            // Each text reads the parameter key "data" plus its index, so callers must supply
            // data0, data1 and so on, one key per entry in dataTexts.
            dataTexts[i].text = "" + parameters["data" + i].ToString();
        }
        if (conditionText != null)
        {
            // The unlock condition is formatted with the number 400 and the name of hero 10 from
            // HeroDataDic.
            conditionText.text = string.Format(Localization.Get("txt_prestige_unlock_desc"), 400, Localization.Get(DataCenter.HeroDataDic[10].Name));
        }

        if (buttonImageSetter != null)
        {
            // The button images reflect whether time travel is currently unlocked.
            buttonImageSetter.SetUIActive(DataCenter.Instance.CheckIsTimeTravelUnlocked());
        }
    }

    public override void PopupDidShow()
    {
        base.PopupDidShow();
        if (scrollRectHandler != null)
        {
            scrollRectHandler.SetEnable(true);
        }
    }

    public override void Close()
    {
        base.Close();
        if (scrollRectHandler != null)
        {
            scrollRectHandler.SetEnable(false);
        }
    }

    public virtual void Comfirm()
    {
        // Confirming while time travel is locked does nothing.
        if (DataCenter.Instance.CheckIsTimeTravelUnlocked())
        {
            SceneInstance<ActionController>.Instance.Prestige();
        }
    }
}
