/*
 * Holds a static reference to the latest awakened instance and submits scores to the platform
 * Social leaderboard when a user is signed in.
 */
using UnityEngine;

public class LeaderboardHandler : MonoBehaviour
{

  public static LeaderboardHandler Instance;

  #region MONOBEHAVIOUR

  void Awake()
  {
    Instance = this;
  }

  #endregion

  #region PUBLIC

  public void PostLeaderBoard(string code, int score)
  {
    // Without authentication the score is silently dropped.
    if (Social.localUser.authenticated) {
      Social.ReportScore(score, code, success => {
        if (success) {
          Debug.Log("report score success,code: " + code + " score: " + score);
        }
        else {
          Debug.Log("report score failed");
        }
      });
    }
  }

  #endregion

}
