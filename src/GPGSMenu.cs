/*
 * Button handlers that open the Play Games leaderboard or achievement screen through
 * GPGSController, which signs in first when needed, then log a Flurry event and play a click
 * sound.
 */
using UnityEngine;
using System.Collections.Generic;
using CalviNor;

public class GPGSMenu : MonoBehaviour {
    public void ShowLeaderboard()
    {
        // Sign-in completes asynchronously, so the event and sound below fire whether or not it
        // succeeds.
        GPGSController.Instance.LoginInWithAction(GPGSAction.Leaderboard);
        Dictionary<string,string> param = new Dictionary<string, string>();
        param.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        PluginWrapper.Instance.LogFlurryEvent("Playservices_Leaderboard", null);
        SoundManager.Instance.Play("UIButtonClick");
    }

    public void ShowAchievement()
    {
        GPGSController.Instance.LoginInWithAction(GPGSAction.Achievement);
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Highest_Stage: ", PluginWrapper.Instance.FlurryParamRounding(GameSave.HighestRound, 100));
        PluginWrapper.Instance.LogFlurryEvent("Playservices_Achievements", null);
        SoundManager.Instance.Play("UIButtonClick");
    }
}
