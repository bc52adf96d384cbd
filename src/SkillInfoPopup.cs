/*
 * Shows a skill's name, description and icon from the popup parameters; for any id other than 10
 * it also shows level, duration and cooldown, which are hidden for id 10.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviNor;

public class SkillInfoPopup : SimplePopup
{
    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Text lvText;

    [SerializeField]
    private Text descriptionText;
    
    [SerializeField]
    private Text duration;
    
    [SerializeField]
    private Text coolDown;

    [SerializeField]
    private Image icon;

    protected override void InitPopup()
    {
        base.InitPopup();
        // The "id" parameter must hold a boxed int for this cast.
        int id = (int)parameters["id"];
        nameText.text = parameters["name"].ToString();
        descriptionText.text = parameters["description"].ToString();
        icon.sprite = (Sprite)parameters["icon"];
        if (id != 10)
        {
            SetExtraInfo(true);
            lvText.text = parameters["lv"].ToString();
            duration.text = parameters["duration"].ToString();
            coolDown.text = parameters["coolDown"].ToString();
        }
        else
        {
            SetExtraInfo(false);
        }
    }

    /// <summary>
    /// Shows or hides the level, duration and cooldown fields together.
    /// </summary>
    private void SetExtraInfo(bool isActive)
    {
        lvText.gameObject.SetActive(isActive);
        duration.gameObject.SetActive(isActive);
        coolDown.gameObject.SetActive(isActive);
    }
}
