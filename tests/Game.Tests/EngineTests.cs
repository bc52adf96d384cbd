/*
 * Checks engine pieces the game builds on, each in a fresh GameRun: a Timer ticked by battle-scene
 * frames, the object pool in CalviNor.ReuseableObjectManager, and the hero table filled when its
 * menu opens.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EngineTests
    {
        [Fact]
        public void TimerCountsDownOnInGameTimerFramesAndCallsBackOnce()
        {
            using (var run = new GameRun())
            {
                run.Run(0.2f); // into the battle scene, whose InGameTimer ticks the timers
                // Id 7 with 2 seconds to count; the id is what the callback receives.
                var timer = new Timer(7, 2f);
                int calls = 0, id = -1;
                timer.OnTimeIsUp += i => { calls++; id = i; };
                timer.StartTimer();
                run.Run(1.8f);
                Assert.Equal(0, calls);
                // After 1.8 s about 0.2 s should remain; the 0.1 to 0.3 range allows for the frame
                // step.
                Assert.InRange(timer.RemainTime, 0.1f, 0.3f);
                // Another 0.5 s, 2.3 s in all, passes the end; the callback must have run exactly
                // once, with the timer's id, and the timer stopped.
                run.Run(0.5f);
                Assert.Equal(1, calls);
                Assert.Equal(7, id);
                Assert.False(timer.IsCounting);
            }
        }

        [Fact]
        public void APooledObjectComesBackActiveAndAwakeFromReuseableObjectManager()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                GameObject first = CalviNor.ReuseableObjectManager.Instantiate("Prefab/Effect/DamageEffectObject", Vector3.zero, Quaternion.identity);
                Assert.True(first.activeInHierarchy);
                // Deactivating the object hands it back to the pool, so the next request returns
                // this same instance, active again.
                first.SetActive(false);
                GameObject again = CalviNor.ReuseableObjectManager.Instantiate("Prefab/Effect/DamageEffectObject", Vector3.zero, Quaternion.identity);
                Assert.Same(first, again);
                Assert.True(again.activeInHierarchy);
                // While the first object is still active, a further request must produce a
                // different object.
                GameObject second = CalviNor.ReuseableObjectManager.Instantiate("Prefab/Effect/DamageEffectObject", Vector3.zero, Quaternion.identity);
                Assert.NotSame(first, second);
            }
        }

        [Fact]
        public void TheHeroTableMakesACellForEveryHeroWhenItsMenuOpens()
        {
            using (var run = new GameRun())
            {
                run.UntilBattle();
                MenuController.Instance.SwitchMenu(MenuContent.Heroes);
                run.Run(0.5f);
                var table = run.Find<HeroesTableView>();
                // 20 cells, rows 0 to 19; row 19 is the last and must carry a HeroCell.
                Assert.Equal(20, System.Linq.Enumerable.Count(table.TableViewScript.GetAllCell()));
                Assert.NotNull(table.TableViewScript.GetCellAtRow(19).GetComponent<HeroCell>());
            }
        }
    }
}
