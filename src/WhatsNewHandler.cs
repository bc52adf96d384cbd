/*
 * Queues the what's-new popup at Start when the network is reachable, the plugin's news version is
 * newer than the saved one, and GameSave.GeneralTutorial equals -1. The artifact-purchase
 * subscription is held only while the component is enabled.
 */
using UnityEngine;
using CalviNor;
using System.Collections;

public class WhatsNewHandler : MonoBehaviour
{
    #region Private Variables
    #endregion

    #region Public Variables and Properties
    public static WhatsNewHandler Instance;
    #endregion

    #region Unity Callbacks

    void Awake()
    {
        Instance = this;
    }

	void OnEnable() {
		ActionController.OnArtifactPurchased += OnArtifactPurchased;
	}

	void OnDisable() {
		ActionController.OnArtifactPurchased -= OnArtifactPurchased;
	}

	void Start() {
		if (AppDataManager.IsNetworkReachable) {
			CheckAndDisplayWhatsNewPopup();
		}
	}

    #endregion

	#region Methods

	public void CheckAndDisplayWhatsNewPopup() {
        // Example: a news version of 3 against a saved 2 counts as unread; equal versions do not.
        bool isNewsUnread = (PluginWrapper.Instance.NewsVersionNum > GameSave.NewsVersion);

        if (isNewsUnread && GameSave.GeneralTutorial == -1)
        {
            Hashtable _popUpConfig = new Hashtable();
            _popUpConfig[PopupProperty.Prefab] = SceneInstance<PopupManager>.Instance.GetPopupPrefab(PopupPrefab.WhatsNewPopup);
            SceneInstance<PopupManager>.Instance.AddPopupToQueueAndShow(_popUpConfig);
        }
    }

    void OnArtifactPurchased(int id) {
    }

    #endregion
}
