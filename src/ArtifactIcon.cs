/*
 * Shows one artifact's sprite, rarity stars and locked state, and on click stores its id in
 * ArtifactListPopup.SelectedArtifactId before invoking ButtonAction. SetIcon must run first,
 * because until then id stays -1 and UpdateStatus does nothing.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ArtifactIcon : MonoBehaviour
{
    [SerializeField]
    protected Image icon;
    [SerializeField]
    protected GameObject lockImage;
    [SerializeField]
    protected Image frame;
    [SerializeField]
    protected GameObject[] rarityStars;
    public UnityEvent ButtonAction;

    /// <summary>
    /// -1 means no artifact has been assigned yet.
    /// </summary>
    protected int id = -1;

    public void SetIcon(ArtifactData data)
    {
        id = data.Id;
        icon.sprite = ArtifactTableView.Sprites.GetSpriteByName(data.SpinIconName);
        // The lock is shown while the saved level is zero or below.
        lockImage.SetActive((GameSave.GetArtifactLevel(id) <= 0));
        rarityStars.SetActive(data.Rarity);
    }

    public void UpdateStatus()
    {
        if (id != -1)
        {
            lockImage.SetActive((GameSave.GetArtifactLevel(id) <= 0));
        }
    }

    public void OnClick()
    {
        ArtifactListPopup.SelectedArtifactId = id;

        if(ButtonAction != null)
        {
            ButtonAction.Invoke();
        }
    }
}
