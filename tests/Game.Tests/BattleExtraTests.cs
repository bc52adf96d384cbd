/*
 * Exercises battle features on a running game through GameRun, reading state from DataCenter,
 * ActiveEffectController and the scene singletons. Static events (ActionController.OnAttacked and
 * OnHeroDead, HeroAnimationHandler.OnUniqueSkillUsed) are subscribed only around the action under
 * test and removed in a finally block, so a failed assertion does not leave a handler recording
 * into a later test. Gestures arrive either as a drag over Canvas/MainUI or as point lists built
 * by Stroke and passed straight to GestureDetector.StartAnalyze. Skills are triggered by calling
 * OnButtonClick on the ActiveSkillTimer entries in SkillButtons, and most setups call Restart with
 * save values so the scene loads with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Weak points, drawn gestures, hero death and revive, the active skills and
    /// the heroes' unique skills.</summary>
    public class BattleExtraTests
    {
        /// <summary>Records the kinds of hit that reach the monster while the action runs.</summary>
        static List<AttackType> HitsDuring(Action action)
        {
            var hits = new List<AttackType>();
            // The delegate is kept in a local so that the same instance can be removed afterwards.
            MethodAttackType record = type => hits.Add(type);
            ActionController.OnAttacked += record;
            // The finally block unsubscribes even when an assertion inside the action throws, so
            // the static event keeps no handler that writes into this list.
            try { action(); }
            finally { ActionController.OnAttacked -= record; }
            return hits;
        }

        static WeakPointHandler MovingWeakPoint(WeakPointGenerator generator)
        {
            // Passing true includes inactive children, so a hidden handler is still found.
            // FirstOrDefault gives null while no weak point moves, and the callers poll for that.
            return generator.GetComponentsInChildren<WeakPointHandler>(true).FirstOrDefault(w => w.IsMoving);
        }

        /// <summary>A new start with no hero (none kills the monster meanwhile), past the wave's chest (no weak point
        /// comes on it), until a weak point moves on the monster.</summary>
        static WeakPointGenerator UntilAWeakPoint(GameRun run)
        {
            run.Restart(() => GameSave.SetHeroLevel(1, 0));
            Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentEnemy.Type == EnemyType.NormalMonster));
            var generator = run.Find<WeakPointGenerator>();
            // Waits up to 40 seconds for a weak point to start moving. The generator is returned
            // so callers can read its count and duration.
            Assert.True(run.RunUntil(() => MovingWeakPoint(generator) != null, 40f));
            return generator;
        }

        [Fact]
        public void AWeakPointComesOnAMonsterAndATapOnItHitsForWeakPointDamage()
        {
            using (var run = new GameRun())
            {
                var generator = UntilAWeakPoint(run);
                // Exactly one weak point is counted while it moves; the tap below must bring the
                // count to 0.
                Assert.Equal(1, generator.WeakPointCount);
                WeakPointHandler point = MovingWeakPoint(generator);
                run.Run(0.5f); // in round 1 its path has no length: the engine keeps it where it is
                Assert.Equal(1, DataCenter.Instance.CurrentStage.CurrentRound);
                // Round 1 is asserted first because that is where the path has no length, and the
                // point's position must still be a number there.
                Assert.False(float.IsNaN(point.transform.position.x));
                var hits = HitsDuring(() =>
                {
                    // The tap is made inside HitsDuring so the damage event is recorded. The point
                    // stops and the count drops at once, before any time runs, and the one-second
                    // run lets the hit land.
                    Click(point.name);
                    Assert.False(point.IsMoving);
                    Assert.Equal(0, generator.WeakPointCount);
                    run.Run(1f);
                });
                // Either kind of weak-point hit passes, because the test does not control whether
                // the hit is critical.
                Assert.Contains(hits, h => h == AttackType.WeakPoint || h == AttackType.WeakPointCritical);
            }
        }

        [Fact]
        public void AnUntouchedWeakPointLeavesAfterItsTimeAndTheNextReusesIt()
        {
            using (var run = new GameRun())
            {
                var generator = UntilAWeakPoint(run);
                WeakPointHandler first = MovingWeakPoint(generator);
                float duration = generator.GetDuration();
                // Worked example: with a duration of 5 seconds, the point must still move after
                // 4.5 seconds and must stop by 5.5, within half a second either side of its
                // duration.
                run.Run(duration - 0.5f);
                Assert.True(first.IsMoving);
                Assert.True(run.RunUntil(() => !first.IsMoving, 1f));
                Assert.Equal(0, generator.WeakPointCount);
                Assert.True(run.RunUntil(() => MovingWeakPoint(generator) != null, 40f));
                // The next weak point must be the same handler object, and it must be the only
                // handler under the generator, inactive ones included, so no second instance was
                // created.
                Assert.Same(first, MovingWeakPoint(generator));
                Assert.Single(generator.GetComponentsInChildren<WeakPointHandler>(true));
            }
        }

        /// <summary>Screen points of a stroke, as the pointer handlers of the game's drawing input record them.</summary>
        static List<Vector3> Stroke(params float[] xy)
        {
            var points = new List<Vector3>();
            // Reads the numbers as x,y pairs: Stroke(300, 300, 300, 700) gives (300, 300, 0) and
            // (300, 700, 0). An odd count makes xy[i + 1] throw IndexOutOfRangeException.
            for (int i = 0; i < xy.Length; i += 2) points.Add(new Vector3(xy[i], xy[i + 1], 0f));
            return points;
        }

        [Fact]
        public void DrawingTheStageSymbolRaisesTheHeroDpsAndShowsItsBar()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // A new game's stage symbol is the triangle. The drag below traces one: up from
                // (300, 300) to (500, 600), down to (700, 300) and back along the base.
                Assert.Equal(GestureShape.Triangle, DataCenter.Instance.CurrentStage.EffectSymbol);
                double dps = DataCenter.Instance.TotalHeroDPS;
                Drag("Canvas/MainUI", 300, 300, 400, 450, 500, 600, 600, 450, 700, 300, 500, 300, 300, 300);
                Assert.True(run.RunUntil(() => DataCenter.Instance.GestureDPSModifier > 0, 3f));
                // The matching stage symbol gives a modifier of 0.5, which the bar shows as +50%
                // DPS; the next test gets 0.2 for another shape.
                Assert.Equal(0.5f, DataCenter.Instance.GestureDPSModifier);
                Assert.True(DataCenter.Instance.TotalHeroDPS > dps);
                Transform bar = SceneInstance<FairyEffectTimerHandler>.Instance.GestureBarContainer;
                // Only enabled TextMeshProUGUI children count, so a disabled label with the same
                // text does not pass.
                Assert.True(run.RunUntil(() => bar.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.enabled && t.text == "+50% DPS"), 3f));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void AnotherRecognisedShapeGivesTheSmallerBonusAndAScribbleNone()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // A closed square through (300, 300), (300, 700), (700, 700) and (700, 300) is
                // recognised even though the stage symbol is the triangle. It sets the current
                // symbol to Square with the 0.2 modifier.
                GestureDetector.Instance.StartAnalyze(Stroke(300, 300, 300, 700, 700, 700, 700, 300, 300, 300));
                Assert.True(run.RunUntil(() => DataCenter.Instance.GestureDPSModifier > 0, 3f));
                Assert.Equal(0.2f, DataCenter.Instance.GestureDPSModifier);
                Assert.Equal(GestureShape.Square, ActiveEffectController.Instance.CurrentStageSymbol);
                // A three-point zigzag is not a known shape: after a second, both the symbol and
                // the modifier keep the square's values.
                GestureDetector.Instance.StartAnalyze(Stroke(300, 300, 320, 900, 340, 310));
                run.Run(1f);
                Assert.Equal(GestureShape.Square, ActiveEffectController.Instance.CurrentStageSymbol);
                Assert.Equal(0.2f, DataCenter.Instance.GestureDPSModifier);
            }
        }

        [Fact]
        public void TheGestureBonusEndsWithItsRegion()
        {
            using (var run = new GameRun())
            {
                run.Restart(() =>
                {
                    GameSave.TotalRound = 4; // the last round of the first region, near its boss
                    GameSave.EnemyIndex = 9;
                    // Hero 0 at level 300 lets the taps below get past the region's boss into
                    // round 6.
                    GameSave.SetHeroLevel(0, 300);
                });
                GestureDetector.Instance.StartAnalyze(Stroke(300, 300, 400, 450, 500, 600, 600, 450, 700, 300, 500, 300, 300, 300));
                Assert.True(run.RunUntil(() => DataCenter.Instance.GestureDPSModifier > 0, 3f));
                Transform bar = SceneInstance<FairyEffectTimerHandler>.Instance.GestureBarContainer;
                Assert.True(run.RunUntil(() => bar.GetComponentsInChildren<GestureInfo>().Length == 1, 3f));
                // Reaching round 6 leaves the region where the triangle was drawn. The modifier
                // must drop to 0, the symbol to None, and the bar's GestureInfo entry must go
                // within two seconds.
                Assert.True(run.TapUntil(() => DataCenter.Instance.CurrentStage.CurrentRound == 6, 100));
                Assert.Equal(0f, DataCenter.Instance.GestureDPSModifier);
                Assert.Equal(GestureShape.None, ActiveEffectController.Instance.CurrentStageSymbol);
                Assert.True(run.RunUntil(() => bar.GetComponentsInChildren<GestureInfo>().Length == 0, 2f));
            }
        }

        /// <summary>
        /// Read again on every use, so after a Restart it gives the new scene's buttons. Keys are
        /// skill ids cast to int.
        /// </summary>
        static Dictionary<int, ActiveSkillTimer> SkillButtons => ActiveSkillButtonManager.Instance.ActiveSkillTimerDic;

        [Fact]
        public void HeroicLeapWoundsAHeroAndTheRevivePopupHealsItForGems()
        {
            using (var run = new GameRun())
            {
                // Heroic Leap is set to level 1, and the 100 gems pay for the revive below.
                run.Restart(() => { GameSave.SetActiveSkillLevel((int)SkillId.HeroicLeap, 1); GameSave.PremiumCurrency = 100; });
                int wounded = -1;
                // Captures the id of the hero the skill wounds. It stays -1 if OnHeroDead never
                // fires before the popup appears.
                CalviNor.MethodInt record = id => wounded = id;
                ActionController.OnHeroDead += record;
                try
                {
                    SkillButtons[(int)SkillId.HeroicLeap].OnButtonClick();
                    Assert.True(run.RunUntil(() => run.Find<RevivePopup>() != null, 5f));
                }
                finally { ActionController.OnHeroDead -= record; }
                Hero hero = DataCenter.Instance.HeroDic[wounded];
                Assert.True(hero.IsAvaliable);
                Assert.False(hero.IsAlive);
                Assert.True(hero.DeadTime > 0);
                var popup = run.Find<RevivePopup>();
                string description = popup.GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "description").text;
                Assert.Contains(CalviNor.Localization.Get(hero.Data.Name), description);
                long gems = DataCenter.Instance.PremiumCurrency;
                // CheckReviveCost reports the price, and it is read before the click so the
                // deduction can be checked exactly. The cost must be above zero, or that check
                // would prove nothing.
                Assert.True(DataCenter.Instance.CheckReviveCost(wounded, out long cost, 0.7f));
                popup.OnClick();
                Assert.True(run.RunUntil(() => run.Find<RevivePopup>() == null, 2f));
                Assert.True(cost > 0);
                Assert.Equal(gems - cost, DataCenter.Instance.PremiumCurrency);
                Assert.True(hero.IsAlive);
            }
        }

        [Fact]
        public void AWoundedHeroDealsNoDamageAndItsTimeRunsInThePopupAndTheCellUntilItReturns()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                Hero hero = DataCenter.Instance.HeroDic[1]; // the only hero of a new game
                SceneInstance<ActionController>.Instance.KillRandomHero(); // as a boss's blow
                var popup = run.Shown<RevivePopup>();
                Assert.False(hero.IsAlive);
                // With the only hero down and no taps, the enemy's HP must not change over three
                // seconds.
                double hp = DataCenter.Instance.CurrentEnemy.Hp;
                run.Run(3f);
                Assert.Equal(hp, DataCenter.Instance.CurrentEnemy.Hp);
                // Reads the remain-time label, including inactive children. It must not be empty
                // while the hero is down, and the Heroes tab's countDownText must show a time as
                // well.
                string Remain() => popup.GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "remainTime").text;
                Assert.NotEqual("", Remain());
                Click("Canvas/MenuButtons/ButtonBG/bg2/Heroes");
                run.Run(1f);
                Assert.NotEqual("", run.Find<HeroCell>().GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "countDownText").text);
                // Passes DeadTime less two, truncated to an int: a DeadTime of 30.6 gives 28. The
                // popup must then close within four seconds of running.
                SceneInstance<ActionController>.Instance.OfflineRevive((int)hero.DeadTime - 2);
                Assert.True(run.RunUntil(() => run.Find<RevivePopup>() == null, 4f));
                Assert.True(hero.IsAlive);
            }
        }

        [Fact]
        public void AWoundedHeroComesBackAfterItsReviveTimeEvenWhileAway()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                // RandomHeroDie returns the wounded hero's id, which is used to look up both the
                // hero and its revive time.
                int wounded = SceneInstance<ActionController>.Instance.RandomHeroDie(0f);
                Hero hero = DataCenter.Instance.HeroDic[wounded];
                Assert.False(hero.IsAlive);
                // Precision 0 rounds both values to whole numbers, so a DeadTime of 29.6 passes
                // against a revive time of 30.
                Assert.Equal(GameSetting.GetReviveTime(wounded), hero.DeadTime, 0);
                // Passing the full revive time must bring the hero back within one second.
                SceneInstance<ActionController>.Instance.OfflineRevive(GameSetting.GetReviveTime(wounded));
                Assert.True(run.RunUntil(() => hero.IsAlive, 1f));
            }
        }

        [Fact]
        public void ActiveSkillsRunFromTheirButtonsForTheirDurationThenCoolDownAndOfferTheVideo()
        {
            using (var run = new GameRun())
            {
                // Ids 0 to 9, all at level 1, give the ten skill buttons the next assertion
                // requires.
                run.Restart(() => { for (int id = 0; id < 10; id++) GameSave.SetActiveSkillLevel(id, 1); });
                Assert.Equal(10, SkillButtons.Count);
                DataCenter data = DataCenter.Instance;
                int[] modifierSkills = { (int)SkillId.WeakPoint, (int)SkillId.GoldMagnet, (int)SkillId.RapidFire, (int)SkillId.MonsterGoldIncrease };
                // While they execute, these four set the DataCenter values checked just below:
                // forced weak points and their damage, gold drop, tap damage and gold per tap.
                foreach (int id in modifierSkills) SkillButtons[id].OnButtonClick();
                Assert.All(modifierSkills, id => Assert.Equal(ActiveSkillTimer.ActiveSkillStatus.Executing, SkillButtons[id].CurrentStatus));
                Assert.True(data.ActiveForceWeakPoint);
                Assert.Equal(1f, data.ActiveWeakPointDamageModifier);
                Assert.Equal(0.5f, data.ActiveGoldDropModifier);
                Assert.Equal(0.7f, data.ActiveTapDamageModifier);
                Assert.True(data.ActiveForceMonsterGoldPerTap);

                // Shadow Attack and Hilltop Miracle are judged by the hits they cause during three
                // seconds: at least one ActiveSkill hit and one Heroes hit.
                var hits = HitsDuring(() =>
                {
                    SkillButtons[(int)SkillId.ShadowAttack].OnButtonClick();
                    SkillButtons[(int)SkillId.HilltopMiracle].OnButtonClick();
                    run.Run(3f);
                });
                Assert.Contains(AttackType.ActiveSkill, hits);
                Assert.Contains(AttackType.Heroes, hits);

                // Thirty more seconds, 33 after the clicks, end all four modifier skills. Rapid
                // Fire is then cooling down with more than 800 seconds left.
                run.Run(30f);
                Assert.False(data.ActiveForceWeakPoint);
                Assert.Equal(0f, data.ActiveGoldDropModifier);
                Assert.Equal(0f, data.ActiveTapDamageModifier);
                Assert.False(data.ActiveForceMonsterGoldPerTap);
                var rapidFire = SkillButtons[(int)SkillId.RapidFire];
                Assert.Equal(ActiveSkillTimer.ActiveSkillStatus.CoolingDown, rapidFire.CurrentStatus);
                Assert.True(ActiveEffectController.Instance.CoolDownTimer[(int)SkillId.RapidFire].RemainTime > 800f);

                // Cleared first so the assertions see only what this click sets. A click during
                // cooldown leaves the tap modifier at 0 and instead caches an ActiveSkill video
                // reward for Rapid Fire.
                PluginWrapper.CachedVideoReward = null;
                rapidFire.OnButtonClick();
                Assert.Equal(0f, data.ActiveTapDamageModifier);
                Assert.Equal(VideoRewardType.ActiveSkill, PluginWrapper.CachedVideoReward.RewardType);
                Assert.Equal((int)SkillId.RapidFire, PluginWrapper.CachedVideoReward.Id);
            }
        }

        [Fact]
        public void ASkillWhoseCooldownEndsIsReadyAndUsableAgain()
        {
            using (var run = new GameRun())
            {
                run.Restart(() =>
                {
                    GameSave.SetActiveSkillLevel((int)SkillId.RapidFire, 1);
                    // A saved cooldown of 3 means the button starts in CoolingDown and a first
                    // click applies nothing. Within five seconds it turns Ready, and a second
                    // click applies the 0.7 tap modifier.
                    GameSave.SetActiveSkillCoolDownTime((int)SkillId.RapidFire, 3);
                });
                var button = SkillButtons[(int)SkillId.RapidFire];
                button.OnButtonClick();
                Assert.Equal(ActiveSkillTimer.ActiveSkillStatus.CoolingDown, button.CurrentStatus);
                Assert.Equal(0f, DataCenter.Instance.ActiveTapDamageModifier);
                Assert.True(run.RunUntil(() => button.CurrentStatus == ActiveSkillTimer.ActiveSkillStatus.Ready, 5f));
                button.OnButtonClick();
                Assert.Equal(0.7f, DataCenter.Instance.ActiveTapDamageModifier);
            }
        }

        [Fact]
        public void EnergizeBoostsTheNextSkillAndAbjurationCutsTheLastSkillsCooldown()
        {
            using (var run = new GameRun())
            {
                run.Restart(() => { foreach (SkillId id in new[] { SkillId.GoldMagnet, SkillId.Abjuration, SkillId.Energize }) GameSave.SetActiveSkillLevel((int)id, 1); });
                var cooldowns = ActiveEffectController.Instance.CoolDownTimer;
                // Energize is used first so that it boosts Gold Magnet: 0.75 against the 0.5 seen
                // in the test above, half as much again, compared to four decimals.
                SkillButtons[(int)SkillId.Energize].OnButtonClick();
                SkillButtons[(int)SkillId.GoldMagnet].OnButtonClick();
                Assert.Equal(0.75f, DataCenter.Instance.ActiveGoldDropModifier, 4);
                float before = cooldowns[(int)SkillId.GoldMagnet].RemainTime;
                // Abjuration, used after Gold Magnet, must take 60 seconds off that skill's
                // remaining cooldown, compared to one decimal.
                SkillButtons[(int)SkillId.Abjuration].OnButtonClick();
                Assert.Equal(before - 60f, cooldowns[(int)SkillId.GoldMagnet].RemainTime, 1);
            }
        }

        [Fact]
        public void UniqueSkillsFallByThemselvesToALivingHeroByWeaponLevelAtMostOneEveryTwoSeconds()
        {
            using (var run = new GameRun())
            {
                run.Restart(() =>
                {
                    GameSave.WeaponCollectionLevel = 90; // the skill always triggers
                    GameSave.SetHeroLevel(2, 5);
                    GameSave.SetWeaponLevel(1, 0);
                    GameSave.SetWeaponLevel(2, 3);
                });
                // For each use, the Time.time of the use and the names of the clips playing at
                // that moment are collected.
                var used = new List<float>();
                var sounds = new List<string>();
                CalviNor.MethodInt record = id =>
                {
                    used.Add(Time.time);
                    // SFXController heard the skill first and plays its sound.
                    sounds.AddRange(CalviNor.SoundManager.Instance.GetComponents<CalviNor.AdvanceAudioSource>().Select(a => a.BaseAudioSource.clip.name));
                };
                HeroAnimationHandler.OnUniqueSkillUsed += record;
                List<AttackType> hits;
                try { hits = HitsDuring(() => run.Run(6f)); }
                finally { HeroAnimationHandler.OnUniqueSkillUsed -= record; }
                // Two or three uses in six seconds, with the first two at least two seconds apart,
                // fit the limit of at most one every two seconds.
                Assert.InRange(used.Count, 2, 3);
                Assert.True(used[1] - used[0] >= 2f);
                Assert.Contains(AttackType.Heroes, hits);
                // At least one clip playing when a skill was used must have a name ending in
                // WindSlash.
                Assert.Contains(sounds, name => name.EndsWith("WindSlash"));
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
