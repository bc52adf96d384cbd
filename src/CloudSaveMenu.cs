/*
 * Sets the static Instance to the last menu that ran Awake, and forwards the upload and download
 * buttons to the cloud saved-game manager.
 */
using CalviNor;
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveMenu : MonoBehaviour
{
    public static CloudSaveMenu Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void OnCloudSaveUploadButtonPressed()
    {
        PGCloudSavedGameManager.Instance.SaveToCloudPopup();
    }

    public void OnCloudSaveDownloadButtonPressed()
    {
        PGCloudSavedGameManager.Instance.FetchSavedGames();
    }
}
