// Stand-in for UnityEngine.Social: the active social platform; reported achievements and scores are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        /// <summary>Achievements as reported (one entry per id, last progress), for LoadAchievements and tests.</summary>
        public static readonly List<IAchievement> ReportedAchievements = new List<IAchievement>();

        /// <summary>Scores as reported: leaderboard id and score, in order.</summary>
        public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new Local()); }
            internal set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        /// <summary>Kept and answered true when the player is signed in; false otherwise, as the platform refuses it.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool signedIn = localUser.authenticated;
            if (signedIn)
            {
                Achievement achievement = (Achievement)ReportedAchievements.Find(a => a.id == achievementID);
                if (achievement == null)
                {
                    achievement = new Achievement { id = achievementID };
                    ReportedAchievements.Add(achievement);
                }
                achievement.percentCompleted = progress;
                achievement.lastReportedDate = DateTime.Now;
            }
            callback?.Invoke(signedIn);
        }

        /// <summary>Kept and answered true when the player is signed in; false otherwise.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool signedIn = localUser.authenticated;
            if (signedIn)
            {
                ReportedScores.Add(new KeyValuePair<string, long>(board, score));
            }
            callback?.Invoke(signedIn);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback?.Invoke(ReportedAchievements.ToArray());
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("[Social] achievements UI shown");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[Social] leaderboard UI shown");
        }
    }
}
