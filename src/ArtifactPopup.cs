/*
 * Artifact detail popup filled from its parameters: icon, cost, description and rarity stars, with
 * the button setters set to Deactive when the player lacks gems.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class ArtifactPopup : SimplePopup
{
    [SerializeField]
    protected Image artifactIcon;

    [SerializeField]
    protected Text cost;

    [SerializeField]
    protected Text description;

    [SerializeField]
    protected Button sellButton;

    [SerializeField]
    protected StatusSetter[] buttonSetter;

    [SerializeField]
    protected GameObject[] rarityStars;

    protected override void InitPopup()
    {
        base.InitPopup();
        artifactIcon.sprite = (Sprite)parameters["artifactIcon"];
        cost.text = parameters["cost"].ToString();
        description.text = parameters[PopupProperty.Description].ToString();
        rarityStars.SetActive((int)parameters["rarity"]);
        bool isEnoughGem = (bool)parameters["isEnoughGem"];
        buttonSetter.SetStatus(isEnoughGem ? ButtonStatus.Normal : ButtonStatus.Deactive);
        // Clearing first keeps listeners from an earlier showing from piling up; the click
        // listener is added whatever the gem status, and it runs the confirm action and then
        // closes.
        sellButton.onClick.RemoveAllListeners();
        sellButton.onClick.AddListener(((ButtonFormat)parameters[PopupProperty.ConfirmButton]).ButtonAction.Invoke);
        sellButton.onClick.AddListener(Close);
    }
}
