// Stand-in for GooglePlayGames.PlayGamesPlatform: the Google Play Games social platform; sign-in always succeeds.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;

        private readonly SavedGameClient savedGame = new SavedGameClient();
        private bool signedIn;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        bool ILocalUser.authenticated
        {
            get { return signedIn; }
        }

        /// <summary>Saved games kept as files in the data folder.</summary>
        public ISavedGameClient SavedGame
        {
            get { return savedGame; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            // This stub ignores the configuration; the real platform builds its client from it.
            instance = instance ?? new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        void ILocalUser.Authenticate(Action<bool> callback)
        {
            Authenticate(callback, false);
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            // Sign-in always succeeds here; the real platform asks Google Play services and may
            // report false.
            signedIn = true;
            if (DebugLogEnabled)
            {
                Debug.Log("[PlayGames] signed in" + (silent ? " silently" : ""));
            }
            callback?.Invoke(true);
        }

        public void SignOut()
        {
            signedIn = false;
        }
    }
}
