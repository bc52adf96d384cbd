/*
 * Sets up goal and reward states through the save, mostly with StartWith so the change lands
 * between a quit and a relaunch, then drives the UI by object paths with Click, Open and TextAt
 * and checks GameSave, DataCenter and the controllers. Popups, badges and tutorial copies appear
 * some frames after the action that causes them, so they are polled with RunUntil or TapUntil
 * before being clicked. Some steps call components directly instead, such as a button's onClick, a
 * cell's handler or ActionController methods. Day-based resets are forced by moving
 * LastEffectiveServerGameTime back 86400 seconds before a start.
 */
using System;
using System.Linq;
using CalviNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Achievements, tasks, the first-run tutorial, notice badges, statistics, the
    /// daily reward, the fairy, bingo and the event eggs, from the host's start with the state set through the save
    /// before a restart.</summary>
    public class GoalRewardTests
    {
        /// <summary>
        /// Current Unix time in whole seconds (UTC), used for saved times and day shifts.
        /// </summary>
        static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>
        /// A plain new game run up to its first battle, with no save changes and the tutorial still
        /// ahead.
        /// </summary>
        static GameRun NewGame()
        {
            var run = new GameRun();
            run.UntilBattle();
            return run;
        }

        /// <summary>A player who has finished the first-run tutorial and its tasks.</summary>
        static void PastTheTutorial()
        {
            // -1 in both tutorial counters marks them finished, as the tests below read
            // GeneralTutorial after the last step.
            GameSave.GeneralTutorial = -1;
            GameSave.TaskTutorial = -1;
        }

        /// <summary>
        /// Returns null rather than throwing when the object or its Text is missing, so a polled
        /// condition can keep waiting.
        /// </summary>
        static string TextAt(string path) { return Engine.Find(path)?.GetComponent<Text>()?.text; }

        [Fact]
        public void DefeatedMonstersCompleteAnAchievementWhoseGemsAreClaimedFromTheList()
        {
            // Seeds the kill count so that taps push it over the first DEFEAT_MONSTERS level.
            using (var run = StartWith(() => GameSave.KilledMonster = 99))
            {
                long gems = DataCenter.Instance.PremiumCurrency;
                Assert.True(run.TapUntil(() => GameSave.GetAchievementLevel((int)Achievement.DEFEAT_MONSTERS) == 1));
                Click("Canvas/AchievementButton");
                Assert.True(run.RunUntil(() => Open("AchievementPopup(Clone)"), 2f));
                run.Run(0.5f);
                AchievementCell cell = UnityEngine.Object.FindObjectsOfType<AchievementCell>().Single(c => c.RowNumber == (int)Achievement.DEFEAT_MONSTERS);
                // The cell's reward text "+1" matches the one gem the claim then adds.
                Assert.Equal("+1", cell.transform.Find("reward").GetComponent<Text>().text);
                cell.transform.Find("collectButton").GetComponent<Button>().onClick.Invoke();
                Assert.Equal(gems + 1, DataCenter.Instance.PremiumCurrency);
                Assert.Equal(1, GameSave.GetAchievementRewardLevel((int)Achievement.DEFEAT_MONSTERS));
                // A second claim on the same cell must leave the gems unchanged, since the reward
                // level has already reached the achievement level.
                cell.OnButtonClick();
                Assert.Equal(gems + 1, DataCenter.Instance.PremiumCurrency);
            }
        }

        [Fact]
        public void AKillPastTwoThresholdsCompletesBothLevelsAtOnce()
        {
            // A much higher starting count means one kill crosses two levels, and the test expects
            // level 2 at once, not level 1 then 2.
            using (var run = StartWith(() => GameSave.KilledMonster = 999))
            {
                Assert.True(run.TapUntil(() => GameSave.GetAchievementLevel((int)Achievement.DEFEAT_MONSTERS) > 0));
                Assert.Equal(2, GameSave.GetAchievementLevel((int)Achievement.DEFEAT_MONSTERS));
            }
        }

        [Fact]
        public void GoldFinishesTheFirstTaskStepAndTheTaskPopupLeadsOnToTheNextTask()
        {
            using (var run = StartWith(() => GameSave.MainCurrency = 1000))
            {
                var preview = Engine.Find("Canvas/TaskHandler/TaskPreview/textProgress").GetComponent<TMPro.TextMeshProUGUI>();
                // The preview starts at 0/50 even with 1000 gold in the save; up to 50 taps must
                // then finish the step and raise the task popup.
                Assert.Equal("Gold\n0/50", preview.text);
                Assert.True(run.TapUntil(() => TaskPopup.IsShowing, 50));
                Click("Canvas/PopupContainer/TaskPopup(Clone)/Frame/closeButton");
                Assert.True(run.RunUntil(() => !TaskPopup.IsShowing, 2f));
                // Closing the popup moves the preview to the next step, five level-ups.
                Assert.Equal("Level up\n0/5", preview.text);
                Click("Canvas/MenuButtons/ButtonBG/bg1/MainHero");
                run.Run(1f);
                // Five direct first clicks on the main hero cell match the 0/5 target and bring up
                // the completed button.
                for (int i = 0; i < 5; i++) run.Find<MainHeroCell>().OnFirstClick();
                Assert.True(run.RunUntil(() => Open("Canvas/PopupContainer/TaskPopup(Clone)/Frame/completedButton"), 2f));
                Click("Canvas/PopupContainer/TaskPopup(Clone)/Frame/completedButton");
                run.Run(1f);
                // Claiming the completed task leads to the hire task with the popup still open and
                // no completed button yet.
                Assert.Equal("Hire\n0/3", preview.text);
                Assert.True(TaskPopup.IsShowing);
                Assert.False(Open("Canvas/PopupContainer/TaskPopup(Clone)/Frame/completedButton"));
                Click("Canvas/PopupContainer/TaskPopup(Clone)/Frame/closeButton");
                Assert.True(run.RunUntil(() => !TaskPopup.IsShowing, 2f));
            }
        }

        [Fact]
        public void BadgesMarkAnAffordableHeroAndAnUnclaimedAchievement()
        {
            // A million gold makes some hero affordable, so the heroes badge is lit from the
            // start, while the achievement badge waits for a completed level.
            using (var run = StartWith(() => { PastTheTutorial(); GameSave.KilledMonster = 99; GameSave.MainCurrency = 1e6; }))
            {
                var heroes = Engine.Find("Canvas/MenuButtons/ButtonBG/bg2/Notice").GetComponent<NoticeIcon>();
                var achievements = Engine.Find("Canvas/AchievementButton").GetComponent<NoticeIcon>();
                Assert.True(heroes.CurrentStatus);
                Assert.False(achievements.CurrentStatus);
                Assert.True(run.TapUntil(() => GameSave.GetAchievementLevel((int)Achievement.DEFEAT_MONSTERS) == 1));
                Assert.True(achievements.CurrentStatus);
                Assert.True(Open("Canvas/AchievementButton/New(Clone)"));
                // Collecting through ActionController must clear both the badge status and the
                // New(Clone) marker.
                SceneInstance<ActionController>.Instance.CollectAchievementReward((int)Achievement.DEFEAT_MONSTERS);
                Assert.False(achievements.CurrentStatus);
                Assert.False(Open("Canvas/AchievementButton/New(Clone)"));
            }
        }

        [Fact]
        public void TheSkillBadgeComesOnAfterTheTutorialThatCopiedTheSkillTabEnds()
        {
            // GeneralTutorial 6 resumes the tutorial partway, with the hero level and gold it
            // needs for the skill steps.
            using (var run = StartWith(() => { GameSave.GeneralTutorial = 6; GameSave.SetHeroLevel(0, 50); GameSave.MainCurrency = 1e6; }))
            {
                const string steps = "Canvas/TutorialController/GeneralStep(Clone)/";
                // Each tutorial copy must show within 20 taps and is clicked in this order; the
                // copy name is the failure message.
                foreach (string copy in new[] { "MainHero(Clone)", "LevelupButton(Clone)", "Skill(Clone)", "executeButton(Clone)" })
                {
                    Assert.True(run.TapUntil(() => Open(steps + copy), 20), copy);
                    Click(steps + copy);
                }
                // Gaining relics brings the relic hint popup, whose confirm leads to the artifact
                // steps.
                SceneInstance<ActionController>.Instance.GainRelics(100);
                Assert.True(run.RunUntil(() => Open("TutorialHints(Clone)"), 2f));
                Click("Canvas/PopupContainer/TutorialHints(Clone)/Frame/confirmButton");
                foreach (string copy in new[] { "Artifacts(Clone)", "LevelUpButton(Clone)" })
                {
                    Assert.True(run.RunUntil(() => Open(steps + copy), 2f), copy);
                    Click(steps + copy);
                }
                // The tutorial is over once the artifact level-up copy is clicked; the skill badge
                // on bg0 must then appear within 50 taps.
                Assert.False(TutorialController.IsTutorial);
                Assert.True(run.TapUntil(() => Open("Canvas/MenuButtons/ButtonBG/bg0/Notice/New(Clone)"), 50));
            }
        }

        [Fact]
        public void TheSettingsStatisticsPageShowsTheCountsOfPlay()
        {
            using (var run = NewGame())
            {
                // Thirty taps on a new game, so the statistics page must show exactly "30" hits.
                run.Tap(30);
                SceneInstance<MainUIController>.Instance.ShowSetting();
                Assert.True(run.RunUntil(() => Open("SettingPopup(Clone)"), 2f));
                run.Run(1f);
                Click("SettingPopup(Clone)/Frame/MainPage/statisticsPageButton");
                run.Run(1f);
                const string page = "Canvas/PopupContainer/SettingPopup(Clone)/Frame/StatisticsPage/";
                Assert.Equal("30", TextAt(page + "totalHit"));
                Assert.Equal(GameSave.KilledMonster.ToString(), TextAt(page + "totalMonsterDefeated"));
                // The kill count must match the save and be above zero, showing that kills did
                // happen in those taps.
                Assert.NotEqual("0", TextAt(page + "totalMonsterDefeated"));
            }
        }

        [Fact]
        public void AKillAfterARestartIsCountedOnceByEnemy()
        {
            using (var run = StartWith(PastTheTutorial))
            {
                // Before counts every enemy's saved defeat count; each kill event should add
                // exactly one to that sum.
                int heard = 0, before = DataCenter.EnemyDataDic.Keys.Sum(GameSave.GetDefeatedMonsterCountId);
                MethodEnemy hear = e => heard++;
                ActionController.OnMonsterBeKilledMethodEnemy += hear;
                Assert.True(run.TapUntil(() => heard > 0));
                // The handler is removed before the final count so no later kill changes heard.
                ActionController.OnMonsterBeKilledMethodEnemy -= hear;
                // With before = 10 and heard = 1, the sum must be 11; a kill counted twice would
                // give 12.
                Assert.Equal(before + heard, DataCenter.EnemyDataDic.Keys.Sum(GameSave.GetDefeatedMonsterCountId));
            }
        }

        [Fact]
        public void ANewGameWalksTheTutorialFromTheTapStepToTheCommanderUpgrade()
        {
            using (var run = NewGame())
            {
                const string steps = "Canvas/TutorialController/";
                // A new game opens the tap step within 2 seconds and is in tutorial mode.
                Assert.True(run.RunUntil(() => Open(steps + "StepTap(Clone)"), 2f));
                Assert.True(TutorialController.IsTutorial);
                Click(steps + "StepTap(Clone)/TapButton");
                // Clicking the tap step moves GeneralTutorial to 1 at once; the step's copy is
                // gone a frame later.
                Assert.Equal(1, GameSave.GeneralTutorial);
                run.Run(0.1f);
                Assert.False(Open(steps + "StepTap(Clone)"));
                // Up to 100 taps for the main hero copy to show.
                Assert.True(run.TapUntil(() => Open(steps + "GeneralStep(Clone)/MainHero(Clone)"), 100));
                Click(steps + "GeneralStep(Clone)/MainHero(Clone)");
                Assert.Equal(MenuContent.MainHero, MenuController.Instance.CurrentMenu);
                Assert.True(run.RunUntil(() => Open(steps + "GeneralStep(Clone)/Button0(Clone)"), 2f));
                // The level is read just before the copied level-up button, which must raise it by
                // exactly one.
                int level = DataCenter.Instance.Vellafen.Level;
                Click(steps + "GeneralStep(Clone)/Button0(Clone)");
                Assert.Equal(level + 1, DataCenter.Instance.Vellafen.Level);
                // That level-up also moves GeneralTutorial to 3 and starts the task tutorial at 1.
                Assert.Equal(3, GameSave.GeneralTutorial);
                Assert.Equal(1, GameSave.TaskTutorial);
                run.Run(0.1f);
                Assert.False(Open(steps + "GeneralStep(Clone)"));
            }
        }

        [Fact]
        public void TheWeakPointStepWaitsForTheBossAndTheMastersTabOpenedBeforeStep5ResumesAfterARestart()
        {
            // GeneralTutorial 3 places the save at the weak-point step.
            using (var run = StartWith(() => GameSave.GeneralTutorial = 3))
            {
                const string steps = "Canvas/TutorialController/";
                Assert.True(run.TapUntil(() => Open(steps + "StepWeakPoint(Clone)")));
                // The weak-point step only shows while a boss is the current enemy.
                Assert.Equal(EnemyType.Boss, DataCenter.Instance.CurrentEnemy.Type);
                // The step closes as taps go on against the boss.
                Assert.True(run.TapUntil(() => !Open(steps + "StepWeakPoint(Clone)")));
                Click("Canvas/MenuButtons/ButtonBG/bg2/Heroes");
                Assert.True(run.TapUntil(() => Open(steps + "GeneralStep(Clone)/Upgrade(Clone)")));
                run.Restart(() => { GameSave.SetHeroLevel(0, 20); GameSave.MainCurrency = 500; }); // skill 0's unlock and cost
                // After the relaunch the main hero copy must show again, so the tutorial resumes
                // rather than restarting.
                Assert.True(run.TapUntil(() => Open(steps + "GeneralStep(Clone)/MainHero(Clone)")));
            }
        }

        [Fact]
        public void TheRelicStepsEndTheTutorialAtTheFirstArtifactAndOnlyThenStartTheFairy()
        {
            // GeneralTutorial 10 and TaskTutorial 3 place the save at the relic steps;
            // FairyCountDown 1 would end the fairy countdown within a second if the fairy were
            // running.
            using (var run = StartWith(() => { GameSave.GeneralTutorial = 10; GameSave.TaskTutorial = 3; GameSave.Relics = 100; GameSave.FairyCountDown = 1f; }))
            {
                const string steps = "Canvas/TutorialController/", fairy = "Canvas/ButtonLayoutGroupRight/FairyButton(Clone)/TimeText";
                Assert.True(TutorialController.IsTutorial);
                Assert.True(Open("Canvas/TutorialExtraUI(Clone)"));
                // During the tutorial the fairy button's timer text is absent.
                Assert.False(Open(fairy));
                SceneInstance<ActionController>.Instance.GainRelics(1);
                Assert.True(run.RunUntil(() => Open("TutorialHints(Clone)"), 2f));
                // One relic gained sets GeneralTutorial to -1 even though the artifact copies are
                // still to come.
                Assert.Equal(-1, GameSave.GeneralTutorial);
                Click("Canvas/PopupContainer/TutorialHints(Clone)/Frame/confirmButton");
                Assert.True(run.RunUntil(() => Open(steps + "GeneralStep(Clone)/Artifacts(Clone)"), 2f));
                Click(steps + "GeneralStep(Clone)/Artifacts(Clone)");
                Assert.Equal(MenuContent.Artifacts, MenuController.Instance.CurrentMenu);
                Assert.True(run.RunUntil(() => Open(steps + "GeneralStep(Clone)/LevelUpButton(Clone)"), 2f));
                Click(steps + "GeneralStep(Clone)/LevelUpButton(Clone)");
                run.Run(0.1f);
                // Clicking the artifact level-up ends tutorial mode and removes both the tutorial
                // controller and its extra UI.
                Assert.False(TutorialController.IsTutorial);
                Assert.False(Open("Canvas/TutorialController"));
                Assert.False(Open("Canvas/TutorialExtraUI(Clone)"));
                Click("Canvas/PopupContainer/TaskPopup(Clone)/Frame/closeButton");
                // Closing the task popup leads to the spin popup.
                Assert.True(run.RunUntil(() => run.Find<SpinPopup>() != null, 2f));
                Click("SpinPopup(Clone)/Frame/spinButton"); // one draw, not a second one behind it
                Assert.True(run.RunUntil(() => Open("Canvas/SpinResultHandler/resultIconEffect"), 3f));
                Click("Canvas/SpinResultHandler/resultIconEffect");
                Assert.True(run.RunUntil(() => run.Find<SpinPopup>() == null, 3f));
                run.Run(1f);
                // One more second later the spin popup is still absent, so no second spin followed
                // the first.
                Assert.Null(run.Find<SpinPopup>());
                // Only now does the fairy timer text reach the collect label.
                Assert.True(run.RunUntil(() => TextAt(fairy) == Localization.Get("txt_daily_bonus_collect_btn"), 3f));
            }
        }

        [Fact]
        public void AnArtifactOwnedBeforeTheRelicStepsEndsTheTutorialAtOnce()
        {
            // With artifact 1 already at level 1, gaining one relic must end the tutorial without
            // walking the artifact steps.
            using (var run = StartWith(() => { GameSave.GeneralTutorial = 10; GameSave.TaskTutorial = 3; GameSave.Relics = 100000; GameSave.SetArtifactLevel(1, 1); }))
            {
                Assert.True(TutorialController.IsTutorial);
                SceneInstance<ActionController>.Instance.GainRelics(1);
                run.Run(0.1f);
                Assert.False(TutorialController.IsTutorial);
                Assert.False(Open("Canvas/TutorialController"));
                Assert.False(Open("Canvas/TutorialExtraUI(Clone)"));
            }
        }

        [Fact]
        public void TheDailyRewardIsOfferedAfterADayAndItsClaimWaitsForTheNextDay()
        {
            using (var run = StartWith(PastTheTutorial))
            {
                const string button = "Canvas/MainUI/rewardButtonGroup/DailyRewardButton(Clone)";
                // With the tutorials finished, the daily reward button appears on the first
                // launch.
                Assert.True(run.RunUntil(() => Open(button)));
                Click(button);
                Assert.True(run.RunUntil(() => Open("DailyRewardPopup(Clone)"), 2f));
                run.Run(0.5f);
                long gems = DataCenter.Instance.PremiumCurrency;
                Click("Canvas/PopupContainer/DailyRewardPopup(Clone)/Frame/collectButton");
                // The claim moves the index to 1 and stamps the collect time within 30 s before to
                // 5 s after the test clock.
                Assert.Equal(1, GameSave.DailyRewardIndex);
                Assert.InRange(GameSave.LastDailyRewardCollectTime, Now - 30, Now + 5);
                Assert.False(Open(button));
                // The 5 gems arrive over the following frames, within 10 seconds.
                Assert.True(run.RunUntil(() => DataCenter.Instance.PremiumCurrency == gems + 5, 10f));
                run.Run(2f);
                Assert.False(SceneInstance<DailyRewardHandler>.Instance.IsDailyRewardReady);
                Assert.False(Open(button));
                // A second claim on the same day is refused, returning false, and the button stays
                // hidden.
                Assert.False(SceneInstance<DailyRewardHandler>.Instance.ClaimDailyReward());
            }
        }

        [Fact]
        public void TheFairyComesWhenItsCountdownEndsAndItsBonusIsCollectedFromThePopup()
        {
            using (var run = StartWith(() => { PastTheTutorial(); GameSave.FairyCountDown = 1f; }))
            {
                const string button = "Canvas/ButtonLayoutGroupRight/FairyButton(Clone)";
                // FairyCountDown 1 lets the countdown end within the 3 seconds allowed, when the
                // timer text becomes the collect label.
                Assert.True(run.RunUntil(() => TextAt(button + "/TimeText") == Localization.Get("txt_daily_bonus_collect_btn"), 3f));
                Click(button);
                Assert.True(run.RunUntil(() => Open("FairyPopup(Clone)"), 2f));
                // Exactly one fairy popup must exist after the click.
                Assert.Single(UnityEngine.Object.FindObjectsOfType<FairyPopup>());
                FairyEffectData bonus = SceneInstance<FairyController>.Instance.FairyBonus;
                Click("Canvas/PopupContainer/FairyPopup(Clone)/Frame/comfirmButton");
                // A bonus priced "Video" goes through the video reward popup before it is granted.
                if (bonus.Price == "Video")
                {
                    Assert.True(run.RunUntil(() => Open("VideoRewardPopup(Clone)"), 5f));
                    Click("Canvas/PopupContainer/VideoRewardPopup(Clone)/Frame/comfirmButton");
                }
                run.Run(1f);
                // The save is written before GetFairy is read.
                GameSave.Save();
                Assert.Equal(1, GameSave.GetFairy);
                Assert.True(SceneInstance<FairyController>.Instance.FairyTimer.IsCounting);
                // After collection the fairy timer counts again and the label leaves the collect
                // text.
                Assert.NotEqual(Localization.Get("txt_daily_bonus_collect_btn"), TextAt(button + "/TimeText"));
            }
        }

        [Fact]
        public void ASkippedDayEndsTheBingoStreak()
        {
            // The last bingo date is 23:59 UTC two days ago; if today is D, the last date is D-2
            // at 23:59, so day D-1 was skipped.
            DateTime last = DateTime.UtcNow.Date.AddDays(-2).AddHours(23).AddMinutes(59);
            using (var run = StartWith(() => { GameSave.ContinuousEasterBingoDay = 5; GameSave.LastEasterBingoDate = last.ToString(); GameSave.LastEffectiveServerGameTime = Now - 86400; GameSave.TodayBingoHit = 3; }))
            {
                Assert.True(run.RunUntil(() => GameSave.TodayBingoHit == 0));
                // The skipped day resets the streak from 5 to 1 once the daily reset has run.
                Assert.Equal(1, GameSave.ContinuousEasterBingoDay);
            }
        }

        [Fact]
        public void AFilledLineOnTheBingoBoardGivesItsPrizeAndANewDayBringsANewBoard()
        {
            using (var run = NewGame())
            {
                BingoController bingo = BingoController.Instance;
                // Fills column 2 except its centre cell [2,2]; the test expects those four fills
                // to complete one line.
                for (int y = 0; y < 5; y++)
                    if (y != 2) Assert.True(bingo.FillNumber(bingo.Bingo.Board[2, y]));
                Assert.Equal(1, bingo.LineCount);
                Assert.Equal("1", Engine.Find("Canvas/ButtonLayoutGroupRight/BingoButton/alter/newLineCount").GetComponent<TMPro.TextMeshProUGUI>().text);
                Click("Canvas/ButtonLayoutGroupRight/BingoButton");
                Assert.True(run.RunUntil(() => Open("BingoPrizesCollectPopup(Clone)"), 5f));
                long gems = DataCenter.Instance.PremiumCurrency;
                Click("Canvas/PopupContainer/BingoPrizesCollectPopup(Clone)/Frame/collectButton");
                // Collecting the line's prize adds 5 gems and 1 bingo point and empties the cached
                // prizes, hiding the line count badge.
                Assert.Equal(gems + 5, DataCenter.Instance.PremiumCurrency);
                Assert.Equal(1, GameSave.BingoPoint);
                Assert.Empty(bingo.Prizes.CachedPrizes);
                Assert.False(Open("Canvas/ButtonLayoutGroupRight/BingoButton/alter"));
                // A manual relaunch: quit, shift the last server time back one day, write
                // PlayerPrefs, start on the same folder.
                Engine.Quit();
                GameSave.LastEffectiveServerGameTime = Now - 86400;
                PlayerPrefs.Save();
                run.Start();
                run.UntilBattle();
                Assert.True(run.RunUntil(() => GameSave.TodayBingoHit == 0));
                // The new day brings a board with no completed lines.
                Assert.Equal(0, BingoController.Instance.LineCount);
            }
        }

        [Fact]
        public void BingoPointsUnlockTheCostumePrizesWhichAreCollectedFromThePopup()
        {
            // BingoPoint 20 with one more line unlocks prizes 0, 4, 5 and 6.
            using (var run = StartWith(() => GameSave.BingoPoint = 20))
            {
                BingoController bingo = BingoController.Instance;
                for (int y = 0; y < 5; y++)
                    if (y != 2) Assert.True(bingo.FillNumber(bingo.Bingo.Board[2, y]));
                Assert.Equal(new[] { 0, 4, 5, 6 }, bingo.Prizes.CachedPrizes.OrderBy(id => id));
                Click("Canvas/ButtonLayoutGroupRight/BingoButton");
                Assert.True(run.RunUntil(() => Open("BingoPrizesCollectPopup(Clone)"), 5f));
                Click("Canvas/PopupContainer/BingoPrizesCollectPopup(Clone)/Frame/collectButton");
                // Each of the three costume pieces must be marked owned in VellafenCustomization
                // by its save code.
                Assert.All(new[] { "easter_2_headpiece", "easter_2_weapon", "easter_2_outfit" },
                    mark => Assert.True(DataCenter.Instance.VellafenCustomization[DataCenter.CustomizationContentDic[mark].SaveCode]));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void AnEggDroppedByAKilledMonsterIsCollectedIntoABingoNumberUpToFifty()
        {
            using (var run = NewGame())
            {
                Transform eggs = EventCurrencyController.Instance.transform;
                // Up to 3000 taps for a killed monster to drop an egg under
                // EventCurrencyController.
                Assert.True(run.TapUntil(() => eggs.childCount > 0, 3000));
                GameObject egg = eggs.GetChild(0).gameObject;
                // A seed whose next draw from the board's range is its top number, 50.
                UnityEngine.Random.seed = Enumerable.Range(0, 1000).First(n => { UnityEngine.Random.seed = n; return UnityEngine.Random.Range(1, 51) == 50; });
                Click("EventCurrencyController/" + egg.name);
                run.Run(1f);
                // Unity's equality reports a destroyed object as null, so the collected egg must
                // have been destroyed.
                Assert.True(egg == null);
                int number = int.Parse(TextAt("Canvas/UIEasterEggCollectAnimation/bingoNumber/number"));
                Assert.Equal(50, number);
                Bingo board = BingoController.Instance.Bingo;
                // i / 5 and i % 5 map 0 to 24 onto the 5 by 5 board; for example i = 7 reads cell
                // [1, 2].
                bool onBoard = Enumerable.Range(0, 25).Any(i => board.Board[i / 5, i % 5] == number && board.FilledBoard[i / 5, i % 5]);
                // A hit counts only if 50 is on the board and that cell is now filled; the hit or
                // miss animation must match.
                Assert.Equal(onBoard ? 1 : 0, GameSave.TodayBingoHit);
                Assert.True(Open(onBoard ? "Canvas/TopLayerTransitionHandler/hitAnimation" : "Canvas/TopLayerTransitionHandler/missAnimation"));
            }
        }
    }
}
