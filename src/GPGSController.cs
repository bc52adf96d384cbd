using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using CalviNor;

public class GPGSController : SceneInstance<GPGSController>
{
    public const string ICouldSaveName = "WorldWar2AxisVsAllies";

    private Texture2D savedImage = null;

    int[] liveAchievementList = { 26, 27, 28, 32, 33, 34 };
    List<int> requiredPostAchievement = new List<int>();

    Dictionary<string, int> leaderBoardPostHistory = new Dictionary<string, int>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    void OnEnable()
    {
        PluginWrapper.OnAgeSet += OnAgeSet;
    }

    void OnDisable()
    {
        PluginWrapper.OnAgeSet -= OnAgeSet;
    }

    void OnAgeSet(bool isValidAge)
    {
        if (isValidAge)
        {
            InitGameService();
        }
    }

    public void InitGameService ()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();

        PlayGamesPlatform.InitializeInstance(config);
        // Recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        LoginSilently();
    }

    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    public void LoginSilently() {
        PlayGamesPlatform.Instance.Authenticate((bool success) => {
            //nothing need to be done, this is just to check whether user has login
            if (success) {
                Debug.Log("Login GPGS silently success.");
            }
            else {
                Debug.Log("Failed to Login GPGS silently. User has not login before");
            }
        }, true);
    }

    public void LoginInWithAction(GPGSAction action)
    {
        LoginInWithAction((int)action);
    }

    public void LoginInWithAction(int index)
    {
        if (!Social.localUser.authenticated)
        {
            //Login
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    ExecuteAction((GPGSAction)index);
                }
                else
                {
                    GPGSAction actions = (GPGSAction)index;

                    switch (actions)
                    {
                        case GPGSAction.LoadSave:
                        case GPGSAction.SaveGame:

                            PGCloudSavedGameManager.Instance.PlayerNotAuthenticated("Failed to Login Social");

                            Debug.Log("CloudSave: Failed to login Social");
                            break;
                    }

                    Debug.Log("Failed to Login Social");
                }
            });
        }
        else
        {
            ExecuteAction((GPGSAction)index);
        }
    }

    private void ExecuteAction(GPGSAction action)
    {
        switch (action)
        {
            case GPGSAction.Leaderboard:
                #if UNITY_ANDROID
                Social.ShowLeaderboardUI ();
                #endif
                Debug.Log ("Showing Leaderboard");
                break;

            case GPGSAction.Achievement:
                #if UNITY_ANDROID
                Social.ShowAchievementsUI ();
                #endif
                Debug.Log ("Showing Achievement");
                break;

            case GPGSAction.SaveGame:
                SaveToCloud( ICouldSaveName );
                Debug.Log ("Saving to cloud");
                break;

            case GPGSAction.LoadSave:
                ShowSelectUI();
                break;
        }
    }

    public void LogoutGameService()
    {
        Debug.Log ("signing out from Game Service");
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void PostAchievement (int id) {
    }

	public void LaterPostAchievement () {
		for (int i = 0; i < requiredPostAchievement.Count; i++) {
			Debug.Log ("Retry Post Achievement : ID " + requiredPostAchievement [i]);
			PostAchievement (requiredPostAchievement [i]);
		}
	}

    public void PostAchievement (string code, int score, int id) {
        if (Social.localUser.authenticated) {
            Social.ReportProgress (code, score, (bool success) => {
			});
        }
    }

	public void PostLeaderBoard (string code, int score) {
		//Upload only the max, skip the one that doesn't update max
		if (!leaderBoardPostHistory.ContainsKey(code) || leaderBoardPostHistory[code] < score) {
			if (Social.localUser.authenticated) {
				//Report Score when Authenticated
				Social.ReportScore ((long)score, code, (bool success) => {
					if (success) {
						Debug.Log ("report score success,code: " + code + " score: " + score);
						//Update the leaderboard posting history
						leaderBoardPostHistory[code] = score;
					}
					else {
						Debug.Log ("report score failed");
					}
				});
			}
		}
    }

    private void ShowSelectUI()
    {
        Debug.Log("#Cloud: load save from cloud");
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI(Localization.Get("txt_select_cloud_save"), 4, false, true, OnCloudSaveSelected);
    }

    public void OnCloudSaveSelected(SelectUIStatus status, ISavedGameMetadata game)
    {
        if (status == SelectUIStatus.SavedGameSelected)
        {
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(game.Filename, DataSource.ReadCacheOrNetwork, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OnCloudSaveOpened);
        }
        else
        {
            switch (status)
            {
                case SelectUIStatus.UserClosedUI:
                    PGCloudSavedGameManager.Instance.FetchSavedGamesDidCancel(status.ToString());
                    break;
                
                default:
                    PGCloudSavedGameManager.Instance.FetchSavedGamesDidFail(status.ToString());
                    break;
            }

            Debug.LogWarning("#Cloud: Error selecting save game: " + status);
        }
    }

    public void OnCloudSaveOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, OnCloudSaveRead);
        }
        else
        {
            PGCloudSavedGameManager.Instance.FetchSavedGamesDidFail(status.ToString());
            Debug.LogWarning("#Cloud: Error opening game: " + status);
        }
    }

    public void OnCloudSaveRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            PGCloudSavedGameManager.Instance.FetchSavedGamesDidSuccess(System.Text.Encoding.ASCII.GetString(data));
        }
        else
        {
            PGCloudSavedGameManager.Instance.FetchSavedGamesDidFail(status.ToString());
            Debug.LogWarning("#Cloud: Error reading game: " + status);
        }
    }

    void SaveToCloud(string filename)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OnCloudSaveChecked);
    }

    public void OnCloudSaveChecked(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            SaveGame(game, PGCloudSavedGameManager.Instance.GetGameSave(), new TimeSpan(0,0,0, (int)GameSave.TimePlayedInSeconds));
        }
        else
        {
            PGCloudSavedGameManager.Instance.SaveGameDataDidFail(status.ToString());
            Debug.LogWarning("#Cloud: Error saving game: " + status);
        }
    }

    void SaveGame (ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

        builder = builder.WithUpdatedPlayedTime(totalPlaytime)
            .WithUpdatedDescription(Localization.Get("txt_cloud_updated_description") + " " + DateTime.Now);

        if(savedImage != null)
        {
            byte[] pngData = savedImage.EncodeToPNG();
            builder = builder.WithUpdatedPngCoverImage(pngData);
        }

        SavedGameMetadataUpdate updatedMetadata = builder.Build();
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnCloudSaveWritten);
    }

    public void OnCloudSaveWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            PGCloudSavedGameManager.Instance.SaveGameDataDidSuccess(game.LastModifiedTimestamp.ToString());
            Debug.Log("#Cloud: Saved in cloud");
        }
        else
        {
            PGCloudSavedGameManager.Instance.SaveGameDataDidFail(status.ToString());
            Debug.LogWarning("#Cloud: Error writting game: " + status);
        }
    }

    public void CaptureScreenshot()
    {
        if (savedImage != null)
        {
            Destroy(savedImage);
        }
        savedImage = new Texture2D(Screen.width, Screen.height);
        savedImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        savedImage.Apply();
        Debug.Log("#Cloud: Captured screen: " + savedImage);
    }
}
