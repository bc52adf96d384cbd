/*
 * Offline reward popup with two buttons built from the popup parameters. Collect runs the dismiss
 * button's action, and the free-video button runs the confirm button's action. Close is overridden
 * to log an analytics event with rounded stage and prestige counts, and only the free-video button
 * goes through that override.
 */
using CalviNor;
using CalviNor.Element;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OfflinePopup : SimplePopup
{
    [SerializeField]
    protected Image icon;

    [SerializeField]
    protected Text effectName;

    [SerializeField]
    protected Text description;


    [SerializeField]
    protected Text collectButtonDescrption;

    [SerializeField]
    protected Button collectButton;


    [SerializeField]
    protected Text freeButtonDescrption;

    [SerializeField]
    protected Button freeVideoButton;

    protected override void InitPopup()
    {
        base.InitPopup();
        effectName.text = parameters["Name"].ToString();
        description.text = parameters[PopupProperty.Description].ToString();
        ButtonFormat confirmButtonFormat = (ButtonFormat)parameters[PopupProperty.ConfirmButton];
        ButtonFormat dismissButtonFormat = (ButtonFormat)parameters[PopupProperty.DismissButton];
        freeButtonDescrption.text = string.Empty + Localization.Get(confirmButtonFormat.ButtonText);
        collectButtonDescrption.text = Localization.Get(dismissButtonFormat.ButtonText);
        collectButton.onClick.RemoveAllListeners();
        // base.Close bypasses the logging override, so collecting records no event.
        collectButton.onClick.AddListener(() => base.Close());
        collectButton.onClick.AddListener(dismissButtonFormat.ButtonAction.Invoke);
        freeVideoButton.onClick.RemoveAllListeners();
        // Close runs first and logs the event; the confirm action follows.
        freeVideoButton.onClick.AddListener(Close);
        freeVideoButton.onClick.AddListener(confirmButtonFormat.ButtonAction.Invoke);

    }

    public override void Close()
    {
        base.Close();
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound, 100));
        dictionary.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
        PluginWrapper.Instance.LogFlurryEvent("Double_Gold_Free", dictionary);
    }

    public override void BackAction()
    {
        // Closes without logging, as collect does.
        base.Close();
    }
}
