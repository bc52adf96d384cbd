/*
 * Tests the settings popup and the services behind it inside a GameRun, acting mostly through
 * Click on scene paths built from the Settings prefix. They wait with run.Shown, run.Find,
 * RunUntil and TapUntil for popups and conditions. OpenSettings opens the popup and, for any page
 * but the main one, clicks that page's button, whose name is derived from the enum value. Some
 * tests change process-wide state such as Localization.language, internet reachability,
 * Debug.Output or the Facebook login, and restore it in finally blocks that run even when an
 * assertion fails. Others restart the game on the same data folder, or write cargo.json there
 * before Start to supply remote settings.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor;
using Evsarix.Appevent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>The settings popup's switches, language, info pages and news, rating, cloud
    /// save, game services, Facebook, local notifications and the back key, from the host's start.</summary>
    public class SettingsServicesTests
    {
        /// <summary>
        /// Path prefix of the settings popup's frame; every settings button path below is built by
        /// appending to it.
        /// </summary>
        const string Settings = "SettingPopup(Clone)/Frame/";

        /// <summary>
        /// With the default MainPage only the popup is opened; any other page adds one click and a
        /// wait.
        /// </summary>
        static SettingPopup OpenSettings(GameRun run, SettingPopup.SettingPage page = SettingPopup.SettingPage.MainPage)
        {
            Click("Canvas/settingButton");
            SettingPopup popup = run.Shown<SettingPopup>();
            if (page != SettingPopup.SettingPage.MainPage)
            {
                // The button name is the enum name with its first letter lowercased plus
                // "PageButton". For example, Language gives "languagePageButton" and CloudSave
                // gives "cloudSavePageButton", under the frame's MainPage.
                Click(Settings + "MainPage/" + char.ToLower(page.ToString()[0]) + page.ToString().Substring(1) + "PageButton");
                // Half a second lets the page switch finish before the caller clicks on it.
                run.Run(0.5f);
            }
            return popup;
        }

        /// <summary>
        /// Reads the UI Text component of the object at a scene path.
        /// </summary>
        static string Text(string path) { return Engine.Find(path).GetComponent<Text>().text; }

        /// <summary>
        /// Finds descriptionText relative to the given popup's transform, so it reads that popup's
        /// message rather than searching the whole scene.
        /// </summary>
        static string Description(Component popup) { return popup.transform.Find("Frame/descriptionText").GetComponent<Text>().text; }

        [Fact]
        public void SoundButtonsSwitchMusicEffectsAndVoiceAndTheNotificationButtonSwitchesReminders()
        {
            using (var run = new GameRun())
            {
                AudioSource voice = Engine.Find("VoiceOverController").GetComponent<AudioSource>();
                // Before the battle starts, the voice-over source must play the "txt_app_name"
                // clip within one second.
                Assert.True(run.RunUntil(() => voice.clip.name == "txt_app_name" && voice.isPlaying, 1f));
                run.UntilBattle();
                OpenSettings(run);
                Click(Settings + "MainPage/musicButton");
                Click(Settings + "MainPage/sfxButton");
                Click(Settings + "MainPage/voButton");
                // Each click flips one setting, so one click on each of the four buttons turns all
                // of them off, as the asserts below confirm.
                Click(Settings + "MainPage/notificationButton");
                Assert.False(GameSave.MusicOn);
                Assert.False(GameSave.SfxOn);
                Assert.False(GameSave.VoiceOverOn);
                Assert.False(GameSave.NotificationOn);
                // A switched-off button shows the sprite named "deactiveSprite"; an on one shows
                // "normalSprite".
                Assert.Equal("deactiveSprite", Engine.Find(Settings + "MainPage/musicButton").GetComponent<Image>().sprite.name);
                // With sound effects off, Play returns null instead of a playing source.
                Assert.Null(SoundManager.Instance.Play("UIButtonClick"));
                Click(Settings + "MainPage/musicButton");
                Click(Settings + "MainPage/notificationButton");
                Assert.True(GameSave.MusicOn);
                // Switching music back on restarts a background track, found as a playing source
                // whose clip name starts with "bgm".
                Assert.Contains(Engine.Find("SoundManager").GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.clip.name.StartsWith("bgm"));
                Assert.True(GameSave.NotificationOn);
                Assert.Equal("normalSprite", Engine.Find(Settings + "MainPage/notificationButton").GetComponent<Image>().sprite.name);
            }
        }

        [Fact]
        public void WithoutAValidAgeNotificationsComeBackOnlyThroughTheMathGate()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                OpenSettings(run);
                Click(Settings + "MainPage/notificationButton");
                // IsValidAge is cleared only after the first click, so switching off works
                // normally but switching back on must go through the math gate.
                PluginWrapper.Instance.IsValidAge = false;
                Click(Settings + "MainPage/notificationButton");
                run.Shown<MathGatePopup>();
                // The gate is not answered, so notifications stay off.
                Assert.False(GameSave.NotificationOn);
            }
        }

        [Fact]
        public void ChoosingFrenchRedrawsTheLabelsAndIsSaved()
        {
            using (var run = new GameRun())
            {
                // Localization.language is process-wide, so the finally block resets it to English
                // even if an assert fails.
                try
                {
                    run.UntilBattle();
                    OpenSettings(run, SettingPopup.SettingPage.Language);
                    // The English label before the click shows that choosing French is what
                    // redraws it.
                    Assert.Equal("Restore Purchases", Text(Settings + "MainPage/restoreButton/Label"));
                    Click(Settings + "LanguagePage/French");
                    Assert.Equal("Restaurer les achats", Text(Settings + "MainPage/restoreButton/Label"));
                    // The choice is also written to the save as "French".
                    Assert.Equal("French", GameSave.GameLanguage);
                }
                finally
                {
                    Localization.language = "English";
                }
            }
        }

        [Fact]
        public void TheNewsLinksFollowTheLanguageAsCargoNamesThem()
        {
            // The false argument leaves the game unstarted, so cargo.json can be written into the
            // data folder first and is read by run.Start.
            using (var run = new GameRun(false))
            {
                Directory.CreateDirectory(run.DataFolder);
                // cargo.json maps EventNews to one link per language name.
                File.WriteAllText(Path.Combine(run.DataFolder, "cargo.json"),
                    "{\"EventNews\":{\"English\":\"http://news.test/event-en\",\"French\":\"http://news.test/event-fr\"}}");
                run.Start();
                try
                {
                    run.UntilBattle();
                    // With the language still English, the event link resolves to the English
                    // entry; after switching, it must follow to the French one.
                    Assert.True(run.RunUntil(() => PluginWrapper.Instance.EventNewsLink == "http://news.test/event-en"));
                    OpenSettings(run, SettingPopup.SettingPage.Language);
                    Click(Settings + "LanguagePage/French");
                    Assert.Equal("http://news.test/event-fr", PluginWrapper.Instance.EventNewsLink);
                }
                finally
                {
                    Localization.language = "English";
                }
            }
        }

        [Fact]
        public void SupportAndInfoButtonsOpenTheirOverlaysWhileTheLoadingPopupWaits()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                OpenSettings(run);
                // The reported events are cleared so the order check at the end sees only events
                // caused by these clicks.
                AppEvents.Reported.Clear();
                Click(Settings + "MainPage/supportButton");
                // Support first shows a loading popup, which must go away within 2 seconds of the
                // takeover ending.
                Assert.NotNull(run.Shown<LoadingPopup>());
                Assert.True(run.RunUntil(() => PluginWrapper.Instance.IsTakeoverEnd, 5f));
                Assert.True(run.RunUntil(() => run.Find<LoadingPopup>() == null, 2f));
                foreach (string button in new[] { "privacyButton", "moreAppsButton", "fbPageButton", "newsButton" })
                {
                    Click(Settings + "MainPage/" + button);
                    // Three seconds per button gives each overlay time to open and close before
                    // the next click.
                    run.Run(3f);
                }
                var log = new StringWriter();
                // Debug output is captured only around the story button so its takeover log lines
                // can be checked, then discarded again through TextWriter.Null.
                UnityEngine.Debug.Output = log;
                Click(Settings + "MainPage/storyButton");
                run.Run(3f);
                UnityEngine.Debug.Output = TextWriter.Null;
                Assert.Contains("[Evsarix] showing takeover Story", log.ToString());
                Assert.Contains("[Evsarix] closed takeover Story", log.ToString());
                Click(Settings + "MainPage/tutorialPageButton");
                run.Run(0.5f);
                Click(Settings + "TutorialPage/tutorialButton");
                run.Run(3f);
                Click(Settings + "backButton");
                run.Run(0.5f);
                Click(Settings + "MainPage/creditsPageButton");
                run.Run(0.5f);
                Click(Settings + "CreditsPage/creditsButton");
                run.Run(3f);
                var opened = new[] { "customersupport", "privacypolicy", "moreapps", "FBPage", "News_Eng", "Story", "Tutorial_Eng", "Credits" };
                // Where(opened.Contains) keeps only the expected names, and Assert.Equal compares
                // the two sequences in order. So each overlay must report its event once and in
                // click order, while unrelated events are ignored.
                Assert.Equal(opened, AppEvents.Reported.Select(e => e.Name).Where(opened.Contains));
                // By the end, every takeover has ended.
                Assert.True(PluginWrapper.Instance.IsTakeoverEnd);
                Assert.True(GameSave.SfxOn);
            }
        }

        [Fact]
        public void OfflineTheInfoButtonsOpenNothingAndSayThereIsNoInternet()
        {
            using (var run = new GameRun())
            {
                try
                {
                    run.UntilBattle();
                    OpenSettings(run);
                    AppEvents.Reported.Clear();
                    // Reachability is switched off only after the popup is open. The finally block
                    // restores LAN reachability for the rest of the run and for later tests.
                    Application.internetReachability = NetworkReachability.NotReachable;
                    Click(Settings + "MainPage/supportButton");
                    run.Run(2f);
                    // No customersupport event is reported when offline, showing nothing was
                    // opened.
                    Assert.DoesNotContain(AppEvents.Reported, e => e.Name == "customersupport");
                    // The message popup is found by scanning all game objects for an active one
                    // named "SimplePopup(Clone)".
                    Assert.Contains(Engine.AllGameObjects(), g => g.activeInHierarchy && g.name == "SimplePopup(Clone)");
                }
                finally
                {
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                }
            }
        }

        [Fact]
        public void TheSettingsNewsPageLoadsTheEventPageAndItsTabLoadsTheUpdatePage()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                OpenSettings(run, SettingPopup.SettingPage.WhatsNew);
                WebViewObject view = Engine.Find(Settings + "WhatsNewPage/WebViewObject").GetComponent<WebViewObject>();
                // The news page's web view loads the event link within 2 seconds and is visible.
                Assert.True(run.RunUntil(() => view.Url == PluginWrapper.Instance.EventNewsLink, 2f));
                Assert.True(view.Visible);
                Click(Settings + "WhatsNewPage/updateButton");
                run.Run(0.2f);
                // The update tab swaps the same web view to the update link.
                Assert.Equal(PluginWrapper.Instance.UpdateNewsLink, view.Url);
                // The selected tab's button uses the "blueButton" sprite.
                Assert.Equal("blueButton", Engine.Find(Settings + "WhatsNewPage/updateButton").GetComponent<Image>().sprite.name);
                run.Find<SettingPopup>().BackAction();
                // Leaving the page through BackAction hides the web view.
                Assert.False(view.Visible);
            }
        }

        [Fact]
        public void UnreadNewsShowTheWhatsNewPopupUntilDontShowAgainIsTicked()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // The game is quit before the save is edited. PlayerPrefs.Save stores the tutorial
                // value so the restart reads it, and the new cargo.json sets NewsVersion to 3.
                Engine.Quit();
                GameSave.GeneralTutorial = -1;
                PlayerPrefs.Save();
                File.WriteAllText(Path.Combine(run.DataFolder, "cargo.json"), "{\"NewsVersion\":3}");
                run.Start();
                run.UntilBattle();
                // After the restart, PluginWrapper reports the news version from cargo.json, and
                // the What's New popup opens on its own at battle.
                Assert.Equal(3, PluginWrapper.Instance.NewsVersionNum);
                WhatsNewPopup popup = run.Shown<WhatsNewPopup>();
                WebViewObject view = popup.GetComponentInChildren<WebViewObject>();
                Assert.Equal(PluginWrapper.Instance.EventNewsLink, view.Url);
                Assert.True(view.Visible);
                // DontShowAgain is called before BackAction, and the save then holds version 3. So
                // the handler's next check, made by hand here, shows no popup.
                popup.DontShowAgain();
                popup.BackAction();
                Assert.True(run.RunUntil(() => run.Find<WhatsNewPopup>() == null, 3f));
                Assert.Equal(3, GameSave.NewsVersion);
                run.Find<WhatsNewHandler>().CheckAndDisplayWhatsNewPopup();
                run.Run(1f);
                Assert.Null(run.Find<WhatsNewPopup>());
            }
        }

        [Fact]
        public void TheFiveHundredthKillAsksForARatingAndRatingEndsTheAsking()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // Starting at 499 means the next kill reaches 500; TapUntil keeps tapping until
                // the condition holds.
                GameSave.TotalMonstersDefeated = 499;
                Assert.True(run.TapUntil(() => GameSave.TotalMonstersDefeated >= 500));
                // The first prompt asks whether the player enjoys the game; confirming it changes
                // the prompt to a request for a rating.
                Assert.Equal("Are you enjoying the game?", Description(run.Shown<HintsPopup>()));
                Click("TutorialHints(Clone)/Frame/confirmButton");
                run.Run(2f);
                Assert.Equal("Would you rate the game?", Description(run.Find<HintsPopup>()));
                // Events are cleared so the Rate check sees only the final confirm.
                AppEvents.Reported.Clear();
                Click("TutorialHints(Clone)/Frame/confirmButton");
                // Confirming the rating request sets RatingStatus to 2 and reports a "Rate" event.
                Assert.Equal(2, GameSave.RatingStatus);
                Assert.Contains(AppEvents.Reported, e => e.Name == "Rate");
            }
        }

        [Fact]
        public void MaybeLaterAsksAgainAtTheNextFiveHundredKills()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                GameSave.TotalMonstersDefeated = 499;
                Assert.True(run.TapUntil(() => GameSave.TotalMonstersDefeated >= 500));
                run.Shown<HintsPopup>();
                Click("TutorialHints(Clone)/Frame/confirmButton");
                run.Run(2f);
                Assert.Equal("Would you rate the game?", Description(run.Find<HintsPopup>()));
                // Dismissing the rating request instead leaves RatingStatus at 1.
                Click("TutorialHints(Clone)/Frame/dismissButton");
                Assert.True(run.RunUntil(() => run.Find<HintsPopup>() == null, 3f));
                Assert.Equal(1, GameSave.RatingStatus);
                // Setting the count to 999 makes the next kill reach 1000, where the asking starts
                // again with a different first line.
                GameSave.TotalMonstersDefeated = 999;
                Assert.True(run.TapUntil(() => GameSave.TotalMonstersDefeated >= 1000));
                Assert.Equal("Having fun so far?", Description(run.Shown<HintsPopup>()));
            }
        }

        [Fact]
        public void DownloadingTheCloudSaveBringsBackTheUploadedProgressThroughTheReloadScene()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // Thirty taps and three seconds earn some gold, so the uploaded value is positive
                // and can be told apart later.
                run.Tap(30);
                run.Run(3f);
                double uploaded = DataCenter.Instance.MainCurrency;
                Assert.True(uploaded > 0);
                OpenSettings(run, SettingPopup.SettingPage.CloudSave);
                Click(Settings + "CloudSavePage/uploadButton");
                run.Run(0.5f);
                Click("SimplePopup(Clone)/Frame/confirmButton");
                // LastCloudUpdate changes from "-" once the upload finishes, and the save file
                // appears as ICouldSaveName + ".bin" in the data folder's savedgames directory.
                Assert.True(run.RunUntil(() => GameSave.LastCloudUpdate != "-", 3f));
                Assert.True(File.Exists(Path.Combine(run.DataFolder, "savedgames", GPGSController.ICouldSaveName + ".bin")));
                run.Run(1f);
                // A second message popup follows the upload and is confirmed too.
                Click("SimplePopup(Clone)/Frame/confirmButton");
                run.Run(1f);
                run.Find<SettingPopup>().BackAction();
                // Two BackAction calls leave the cloud save page and then close the popup.
                run.Find<SettingPopup>().BackAction();
                run.Run(1f);
                // The player then earns more than 5 gold beyond the uploaded amount, so a
                // successful download must bring the balance back down.
                Assert.True(run.TapUntil(() => DataCenter.Instance.MainCurrency > uploaded + 5));
                run.Run(3f);
                OpenSettings(run, SettingPopup.SettingPage.CloudSave);
                Click(Settings + "CloudSavePage/downloadButton");
                Assert.True(run.RunUntil(() => Engine.Find("SimplePopup(Clone)/Frame/confirmButton") != null, 3f));
                run.Run(0.5f);
                // The loading popup is gone by the time the download's confirm popup is shown.
                Assert.Null(run.Find<LoadingPopup>());
                // The flag is cleared before confirming, so RunUntil waits for this restore and
                // not an earlier one.
                PGCloudSavedGameManager.IsGameSaveRestored = false;
                Click("SimplePopup(Clone)/Frame/confirmButton");
                Assert.True(run.RunUntil(() => PGCloudSavedGameManager.IsGameSaveRestored, 3f));
                run.UntilBattle();
                // After the reload scene, the balance lies between the uploaded amount and 5 above
                // it. That is below the pre-download balance, which was more than 5 above.
                Assert.InRange(DataCenter.Instance.MainCurrency, uploaded, uploaded + 5);
            }
        }

        [Fact]
        public void GameServicesSignOutAndInAndOpenLeaderboardsAndAchievements()
        {
            using (var run = new GameRun())
            {
                var log = new StringWriter();
                try
                {
                    run.UntilBattle();
                    // The game signs in to game services during start.
                    Assert.True(Social.localUser.authenticated);
                    UnityEngine.Debug.Output = log;
                    Click("Canvas/gameServicesButton");
                    run.Shown<GameServicesPopup>();
                    Assert.Equal("Log Out", Text("GameServicesPopup(Clone)/Frame/MainPage/loginButton/Label"));
                    Click("GameServicesPopup(Clone)/Frame/MainPage/loginButton");
                    // Logging out takes effect at once, and the popup closes; reopened, the button
                    // reads "Log In".
                    Assert.False(Social.localUser.authenticated);
                    Assert.True(run.RunUntil(() => run.Find<GameServicesPopup>() == null, 3f));
                    Click("Canvas/gameServicesButton");
                    run.Shown<GameServicesPopup>();
                    Assert.Equal("Log In", Text("GameServicesPopup(Clone)/Frame/MainPage/loginButton/Label"));
                    Click("GameServicesPopup(Clone)/Frame/MainPage/leaderboardsButton");
                    // The leaderboards button signs the player back in before showing the board.
                    Assert.True(Social.localUser.authenticated);
                    Click("GameServicesPopup(Clone)/Frame/MainPage/achievementsButton");
                    // Both UIs are checked through the captured debug lines; the finally block
                    // stops the capture.
                    Assert.Contains("leaderboard UI shown", log.ToString());
                    Assert.Contains("achievements UI shown", log.ToString());
                }
                finally
                {
                    UnityEngine.Debug.Output = TextWriter.Null;
                }
            }
        }

        [Fact]
        public void AnAchievementsThirdLevelReachesTheGameServicesAndTheHighestStageIsPostedEveryMinute()
        {
            // The achievement is seeded at level 2 and the tap count one short of 10000, so a
            // single tap takes TAP_TAP_TAP to its third level.
            using (var run = StartWith(() => { GameSave.SetAchievementLevel((int)Achievement.TAP_TAP_TAP, 2); GameSave.TapAllTimes = 9999; GameSave.HighestRound = 12; }))
            {
                Social.ReportedAchievements.Clear();
                Social.ReportedScores.Clear();
                run.Tap();
                // That level is reported to game services under "GPGS_ACHIEVEMENT_ID_08" as 100
                // percent complete.
                Assert.Contains(Social.ReportedAchievements, a => a.id == "GPGS_ACHIEVEMENT_ID_08" && a.percentCompleted == 100.0);
                // Sixty seconds of run time covers one posting interval, after which HighestRound
                // 12 appears as a score on the highest-stage board.
                run.Run(60f);
                Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("GPGS_LEADERBOARD_ID_HIGHEST_STAGE", 12), Social.ReportedScores);
            }
        }

        [Fact]
        public void FacebookLogsInAndOutInvitesFriendsAndSharesTheStatistics()
        {
            using (var run = new GameRun())
            {
                try
                {
                    run.UntilBattle();
                    OpenSettings(run, SettingPopup.SettingPage.Facebook);
                    string page = Settings + "FacebookPage/";
                    Click(page + "loginButton");
                    // Login completes within the click, and the label shows "Log Out" after a
                    // short run.
                    Assert.True(Facebook.Unity.FB.IsLoggedIn);
                    run.Run(0.2f);
                    Assert.Equal("Log Out", Engine.Find(page + "loginButton/Label").GetComponent<TMPro.TextMeshProUGUI>().text);
                    Click(page + "inviteButton");
                    // The invite button obtains the read permission.
                    Assert.True(SocialMenu.Instance.IsReadPermissionGranted());
                    Click(page + "leaderboardButton");
                    LeaderboardPopup board = run.Shown<LeaderboardPopup>();
                    Assert.True(run.RunUntil(() => Open("LeaderboardPopup(Clone)/Frame/middle/scrollView/content"), 3f));
                    // Once the leaderboard content is ready, the player's own entry is among the
                    // listed players.
                    Assert.Contains(SocialMenu.Instance.GamePlayer, SocialMenu.Instance.PlayerList);
                    board.BackAction();
                    run.Run(1f);
                    AppEvents.Reported.Clear();
                    Click(page + "selfieButton");
                    // The selfie button reports "Share_Statistics" within 2 seconds.
                    Assert.True(run.RunUntil(() => AppEvents.Reported.Any(e => e.Name == "Share_Statistics"), 2f));
                    run.Run(1f);
                    Click(page + "shareButton");
                    FacebookSharePopup share = run.Shown<FacebookSharePopup>();
                    // The share popup shows the total monsters defeated from the save.
                    Assert.Equal(GameSave.TotalMonstersDefeated.ToString(), share.transform.Find("monsterDefeatedText").GetComponent<TMPro.TextMeshProUGUI>().text);
                    share.BackAction();
                    run.Run(1f);
                    OpenSettings(run, SettingPopup.SettingPage.Facebook);
                    Click(page + "loginButton");
                    Assert.False(Facebook.Unity.FB.IsLoggedIn);
                }
                finally
                {
                    // Logging out in finally leaves Facebook signed out for later tests even if an
                    // assert fails.
                    Facebook.Unity.FB.LogOut();
                }
            }
        }

        [Fact]
        public void PausingSchedulesTheGoldRemindersUnlessSwitchedOffAndComingBackOffersOfflineGold()
        {
            using (var run = GameRun.StartWith(() => GameSave.GeneralTutorial = -1))
            {
                // The test waits for a server game time to be recorded before any pause, as the
                // away time is measured from it.
                Assert.True(run.RunUntil(() => GameSave.LastEffectiveServerGameTime != -1));
                run.Run(40f); // played, so not away
                int away = 0;
                InGameTimer.OnGameResume += Away;
                void Away(int seconds) { away = seconds; }
                int hour = DateTime.Now.Hour;
                // Reminders are expected at 6 and 12 hours from now, counted only when hour +
                // offset falls within 9 to 21. At hour 10, 16 counts but 22 does not, giving 1; at
                // hour 20, neither 26 nor 32 counts, giving 0.
                int expected = new[] { 6, 12 }.Count(h => hour + h >= 9 && hour + h <= 21);
                Engine.SetPaused(true);
                Assert.Equal(expected, Pushwoosh.Instance.LocalNotifications.Count);
                // Every scheduled reminder's key contains "gold is waiting".
                Assert.All(Pushwoosh.Instance.LocalNotifications, n => Assert.Contains("gold is waiting", n.Key));
                // Moving the stored time back 1000 seconds makes the resume count as 1000 seconds
                // away.
                GameSave.LastEffectiveServerGameTime -= 1000; // away 1000 s
                Engine.SetPaused(false);
                Assert.True(run.RunUntil(() => GameSave.OfflineBonus > 0));
                InGameTimer.OnGameResume -= Away;
                // The away time passed to OnGameResume must fall between 300 and 980 seconds.
                Assert.InRange(away, 300, 1000 - 20);
                GameSave.NotificationOn = false;
                Engine.SetPaused(true);
                // With notifications switched off, pausing schedules no reminders.
                Assert.Empty(Pushwoosh.Instance.LocalNotifications);
            }
        }

        [Fact]
        public void TheBackKeyClosesTheTopPopupOrAsksToQuit()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                OpenSettings(run, SettingPopup.SettingPage.Language);
                // On a subpage, Escape goes back to the main page and the popup stays open.
                Engine.PressKey(KeyCode.Escape);
                run.Run(1.5f);
                Assert.NotNull(run.Find<SettingPopup>());
                Engine.PressKey(KeyCode.Escape);
                // A second Escape closes the popup.
                Assert.True(run.RunUntil(() => run.Find<SettingPopup>() == null, 3f));
                Engine.PressKey(KeyCode.Escape);
                // With no popup open, Escape shows a popup titled "Quit", and confirming it asks
                // the engine to quit.
                SimplePopup quit = run.Shown<SimplePopup>();
                Assert.Equal("Quit", quit.transform.Find("Frame/Title/titleText").GetComponent<Text>().text);
                Click("SimplePopup(Clone)/Frame/confirmButton");
                Assert.True(Engine.QuitRequested);
            }
        }
    }
}
