/*
 * Drives whole game runs through GameRun and checks the battle loop by reading DataCenter and
 * GameSave after taps, drags and frame runs. Each test opens its own run in a using block, so
 * Dispose shuts the engine down and deletes that run's data folder; the tests share the static
 * Engine, GameSave and DataCenter, and GameRun's assembly attribute turns off parallel test runs.
 * Save-dependent cases are set up by changing GameSave between a quit and a new start, through
 * Restart, RestartAway or StartWith, rather than by playing up to them. Timed checks poll with
 * RunUntil or TapUntil, which return false once their budget of game seconds or taps is spent.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start, saving, server time, offline gold and the battle, from the host's start.</summary>
    public class BattleTests
    {
        [Fact]
        public void NewGameDrawsSeedsAndOpensTheBattleWithAMonsterAndNoGold()
        {
            // The constructor already calls Start, so the first scene can be checked before any
            // frame has run.
            using (var run = new GameRun())
            {
                Assert.Equal("InitScene", Engine.SceneName);
                Assert.True(GameSave.IsNewGame);
                run.UntilBattle();
                // The new-game flag is expected to be cleared by the time the battle is up, not at
                // the start.
                Assert.False(GameSave.IsNewGame);
                Assert.True(DataCenter.AllDataReady);
                Assert.Equal(1, DataCenter.Instance.CurrentStage.CurrentRound);
                Assert.Equal(0, DataCenter.Instance.MainCurrency);
                Assert.NotEqual(EnemyType.Boss, DataCenter.Instance.CurrentEnemy.Type); // a monster of the wave, or its chest
                // Errors is checked at the end, so it covers everything logged from the launch
                // through the first battle frames.
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void QuitSavesAndANewStartResumesGoldAndRound()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // Forty taps, each followed by 0.1 s of frames, then 3 more seconds leave time for
                // coins to be collected, so gold is above zero before the quit.
                run.Tap(40);
                run.Run(3f);
                double gold = DataCenter.Instance.MainCurrency;
                int index = DataCenter.Instance.CurrentStage.CurrentIndexOfEnemy;
                Assert.True(gold > 0);
                // Quit followed by Start on the same DataFolder, without Shutdown in between, acts
                // as the relaunch; gold and the enemy index must come back exactly equal.
                Engine.Quit();
                run.Start();
                run.UntilBattle();
                Assert.Equal(gold, DataCenter.Instance.MainCurrency);
                Assert.Equal(index, DataCenter.Instance.CurrentStage.CurrentIndexOfEnemy);
            }
        }

        [Fact]
        public void TapsKillMonstersAndTheirCoinsAreCollectedIntoGold()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // The HP is read before the tap, and RunUntil allows 2 game seconds for the hit to
                // lower it.
                double hp = DataCenter.Instance.CurrentEnemy.Hp;
                run.Tap();
                Assert.True(run.RunUntil(() => DataCenter.Instance.CurrentEnemy.Hp < hp, 2f));
                // Twenty more taps, then up to 5 seconds for the coins of a kill to reach
                // MainCurrency.
                run.Tap(20);
                Assert.True(run.RunUntil(() => DataCenter.Instance.MainCurrency > 0, 5f));
            }
        }

        /// <summary>
        /// Current Unix time in whole seconds (UTC), against which the saved server times are
        /// compared with a margin.
        /// </summary>
        static int Now => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        [Fact]
        public void ServerTimeArrivesAndANewCalendarDayResetsTheDailyThings()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // The test treats -1 as no server answer yet; the default 10-second budget waits
                // for the time server's reply.
                Assert.True(run.RunUntil(() => GameSave.LastEffectiveServerGameTime != -1));
                // The saved time must lie from 30 s before to 5 s after the test clock; with Now =
                // 1,000,000 the accepted range is 999,970 to 1,000,005.
                Assert.InRange(GameSave.LastEffectiveServerGameTime, Now - 30, Now + 5);
                run.Restart(() =>
                {
                    GameSave.TodayBingoHit = 5;
                    GameSave.PowerCoreRewardAvailabilities = 0;
                    // Moving the last server time back 86400 seconds, one day, puts the next
                    // answer on a later calendar day, which is what triggers the daily reset
                    // checked below.
                    GameSave.LastEffectiveServerGameTime = Now - 86400;
                });
                Assert.True(run.RunUntil(() => GameSave.TodayBingoHit == 0));
                // ~0 has all 32 bits set (-1), so every availability bit that was cleared to 0
                // before the relaunch is expected to be set again.
                Assert.Equal(~0, GameSave.PowerCoreRewardAvailabilities);
            }
        }

        [Fact]
        public void AfterFiveMinutesAwayTheOfflineGoldIsOfferedAndCollected()
        {
            using (var run = new GameRun())
            {
                // 1000 seconds is past the five minutes the name refers to; RestartAway also marks
                // the general tutorial finished.
                run.RestartAway(1000);
                Assert.True(run.RunUntil(() => GameSave.OfflineBonus > 0));
                double bonus = GameSave.OfflineBonus;
                // Passing false to CollectOfflineBonus, the saved bonus must drop to 0 at once
                // while the gold arrives over the following frames.
                SceneInstance<MainUIController>.Instance.CollectOfflineBonus(false);
                Assert.Equal(0, GameSave.OfflineBonus);
                // The 1% margin lets the check pass once at least 990 of a 1000 bonus has reached
                // MainCurrency, within 10 seconds.
                Assert.True(run.RunUntil(() => DataCenter.Instance.MainCurrency >= bonus * 0.99, 10f));
            }
        }

        [Fact]
        public void ADragOnTheBattleFieldSlashesTheMonster()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                int attacks = 0;
                // The counter is hooked to ActionController.OnTap and removed in finally, so a
                // failed drag leaves no handler behind for other tests.
                CalviNor.MethodVoid count = () => attacks++;
                ActionController.OnTap += count;
                // Five screen points 80 pixels apart along y = 500, from x 300 to x 620.
                try { GameRun.Drag("Canvas/MainUI", 300f, 500f, 380f, 500f, 460f, 500f, 540f, 500f, 620f, 500f); }
                finally { ActionController.OnTap -= count; }
                Assert.True(attacks >= 3, attacks + " attacks"); // the press, then slashes, fifteen a second at most
            }
        }

        [Fact]
        public void AWaveOfKillsBringsTheBossAndKillingItMovesToTheNextRound()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // TapUntil's default budget is 400 taps, each with 0.1 s of frames after it.
                Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentEnemy.Type == EnemyType.Boss));
                Assert.True(DataCenter.Instance.CurrentEnemy.BossTimer.IsCounting);
                // The boss timer must be counting as soon as the boss appears, and the boss must
                // then die before it ends.
                Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentStage.CurrentRound == 2));
                // Right after the round change, waits for a living normal monster of round 2
                // rather than the dying boss.
                Assert.True(run.RunUntil(() => DataCenter.Instance.CurrentEnemy.Type == EnemyType.NormalMonster && DataCenter.Instance.CurrentEnemy.Hp > 0));
                // TotalRound counts finished rounds, so reaching round 2 stores 1.
                Assert.Equal(1, GameSave.TotalRound);
            }
        }

        /// <summary>A save at the given round's last monster before its boss, with a main hero strong enough to kill it.</summary>
        static void BeforeTheBossOfRound(int round)
        {
            // With TotalRound counting finished rounds, round 5 stores 4 here.
            GameSave.TotalRound = round - 1;
            GameSave.EnemyIndex = 9;
            // Hero 0 at level 300 supplies the damage; the other heroes keep their saved levels.
            GameSave.SetHeroLevel(0, 300);
        }

        [Fact]
        public void PastTheFifthBossTheNextStageFightsOnAndTheStageStripMoves()
        {
            // StartWith builds a new game and relaunches it with the save changed, so the run is
            // already in battle when the block begins.
            using (var run = GameRun.StartWith(() => BeforeTheBossOfRound(5)))
            {
                // From round 5 the taps must defeat two bosses, those of rounds 5 and 6, to reach
                // round 7.
                Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentStage.CurrentRound == 7));
                // Reads the font size of the number text on one icon of the top progress strip.
                int Size(int icon) => Engine.Find("Canvas/TopProgress/Icon_" + icon + "/stageNumber").GetComponent<UnityEngine.UI.Text>().fontSize;
                // After round 7 is reached, icon 4 is expected at size 25 and icon 3 at size 20.
                Assert.Equal(25, Size(4));
                Assert.Equal(20, Size(3));
            }
        }

        [Fact]
        public void TheRoundTenBossDropsAllItsRelicsAsKeys()
        {
            using (var run = GameRun.StartWith(() =>
            {
                BeforeTheBossOfRound(10);
                GameSave.StoreRelicsPermanentMultiplier = 8.4f; // 3 relics become 25
            }))
            {
                Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentStage.CurrentRound == 11));
                // Relics are read only after RainCachedRelics has fallen to 0.
                Assert.True(run.RunUntil(() => GameSave.RainCachedRelics == 0));
                Assert.Equal(25, DataCenter.Instance.Relics);
            }
        }

        [Fact]
        public void TheBossCanBeLeftAndRetriedAndItsTimerEndsTheFight()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                run.Restart(() => GameSave.SetHeroLevel(1, 0)); // no hero fights, so the boss outlives its timer
                Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentEnemy.Type == EnemyType.Boss));
                // The leave button works both ways: this first click ends the boss fight without
                // progress.
                GameRun.Click("Canvas/MainUI/leaveBattleButton");
                Assert.True(run.RunUntil(() => DataCenter.Instance.CurrentEnemy.Type != EnemyType.Boss, 2f));
                Assert.False(GameSave.IsOnProgress);
                // A second click brings the boss back within 2 seconds.
                GameRun.Click("Canvas/MainUI/leaveBattleButton");
                Assert.True(run.RunUntil(() => DataCenter.Instance.CurrentEnemy.Type == EnemyType.Boss, 2f));
                // With no hero damage and no taps, the boss leaves only when its timer runs out;
                // 40 game seconds is the wait allowed for that.
                Assert.True(run.RunUntil(() => DataCenter.Instance.CurrentEnemy.Type != EnemyType.Boss, 40f));
                Assert.False(GameSave.IsOnProgress);
                // The timeout leaves the stage on round 1 and not on progress.
                Assert.Equal(1, DataCenter.Instance.CurrentStage.CurrentRound);
            }
        }

        [Fact]
        public void HiredHeroesDamageTheMonsterWithoutTaps()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // Hero DPS must already be positive at the first battle of a new game.
                Assert.True(DataCenter.Instance.TotalHeroDPS > 0);
                double hp = DataCenter.Instance.CurrentEnemy.Hp;
                // No taps are made, so any HP drop within 10 seconds comes from hero damage.
                Assert.True(run.RunUntil(() => DataCenter.Instance.CurrentEnemy.Hp < hp, 10f));
            }
        }
    }
}
