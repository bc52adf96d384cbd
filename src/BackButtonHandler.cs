/*
 * Registers itself as the scene instance. Each release of Escape, which is the Android back key,
 * goes to the active popup's BackAction or, with no popup open, to the quit prompt. Nothing
 * happens while BlockBackButton is set.
 */
using UnityEngine;
using CalviNor;

public class BackButtonHandler : SceneInstance<BackButtonHandler>
{
    public bool BlockBackButton { get; set; }

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && !BlockBackButton)
        {
            if (PopupManager.Instance.ActivePopup != null)
            {
                PopupManager.Instance.ActivePopup.BackAction();
            }
            else
            {
                PopupManager.Instance.QuitGamePopup();
            }
        }
    }
}
