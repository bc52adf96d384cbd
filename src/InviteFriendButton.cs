/*
 * Shows one of two icons on the invite button, chosen by whether read permission has been granted,
 * and refreshes it each time the button is enabled.
 */
using UnityEngine;

public class InviteFriendButton : MonoBehaviour
{

  #region VARIABLES

  [SerializeField] private UnityEngine.UI.Image icon;
  [SerializeField] private Sprite[] iconSprites;

  [SerializeField] private CalviNor.Localize localizeScript;

  #endregion

  #region MONOBEHAVIOUR

  void OnEnable()
  {
    RefreshButton();
  }

  #endregion

  #region PUBLIC

  public void RefreshButton()
  {
    if (SocialMenu.Instance.IsReadPermissionGranted()) {
      // Index 0 is used when permission is granted, otherwise index 1.
      icon.sprite = iconSprites[0];
    }
    else {
      icon.sprite = iconSprites[1];
    }
    icon.SetNativeSize();
    // Re-localizes after the sprite and size change.
    localizeScript.OnLocalize();
  }

  #endregion

}
