/*
 * A popup in two modes chosen by the "isReward" parameter. Offer mode shows the effect icon, name,
 * video icon, video group and cross button, while reward mode shows only the reward icon. The
 * confirm button closes the popup and then runs the caller's ButtonFormat action. Closing through
 * Close in offer mode logs a "Decline_Video" event, and in reward mode back presses confirm.
 */
using System.Collections.Generic;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardPopup : SimplePopup
{
    [SerializeField]
    protected GameObject videoGroup;
    
    [SerializeField]
    protected Image icon;

    [SerializeField]
    protected Text effectName;

    [SerializeField]
    protected Text description;

    [SerializeField]
    protected Image rewardIcon;
    
    [SerializeField]
    protected GameObject videoIcon;

    [SerializeField]
    protected Text buttonDescrption;

    [SerializeField]
    protected Button comfirmButton;

    [SerializeField]
    protected Button crossButton;

    protected bool isReward;

    protected override void InitPopup()
    {
        base.InitPopup();

        description.text = parameters[PopupProperty.Description].ToString();
        isReward = (bool)parameters["isReward"];
        
        if (!isReward)
        {
            icon.sprite = (Sprite)parameters[PopupProperty.Image];
            effectName.text = parameters["Name"].ToString();
        }
        
        videoIcon.SetActive(!isReward);
        videoGroup.SetActive(!isReward);
        rewardIcon.gameObject.SetActive(isReward);
        ButtonFormat comfirmFormat = (ButtonFormat)parameters[PopupProperty.ConfirmButton];
        buttonDescrption.text = Localization.Get(comfirmFormat.ButtonText);
        // Listeners are cleared so reopening does not stack old actions. base.Close skips this
        // class's Close, so accepting never logs a decline.
        comfirmButton.onClick.RemoveAllListeners();
        comfirmButton.onClick.AddListener(base.Close);
        comfirmButton.onClick.AddListener(comfirmFormat.ButtonAction.Invoke);
        crossButton.gameObject.SetActive(!isReward);
    }

    public override void Close()
    {
        base.Close();
        if (!isReward)
        {
            Dictionary<string, string> tempMap = new Dictionary<string, string>();
            // Stage and prestige count are rounded through FlurryParamRounding with steps of 100
            // and 10.
            tempMap.Add("Current_Stage: ", PluginWrapper.Instance.FlurryParamRounding(DataCenter.Instance.CurrentStage.CurrentRound, 100));
            tempMap.Add(PluginWrapper.CachedVideoReward.FlurryType, PluginWrapper.CachedVideoReward.Description);
            tempMap.Add("Prestige_Count: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.PrestigeTimes, 10));
            PluginWrapper.Instance.LogFlurryEvent("Decline_Video", tempMap);
        }
    }

    public override void BackAction()
    {
        if (isReward)
        {
            // In reward mode back acts as confirm, so the reward action still runs.
            comfirmButton.onClick.Invoke();
        }
        else
        {
            // Calls base.Close directly, so backing out in offer mode logs no decline event.
            base.Close();
        }
    }
}
