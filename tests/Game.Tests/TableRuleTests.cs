/*
 * Checks rules that other code relies on: weighted draws made with Calculation.GetRandomIdInSet,
 * recognition of a drawn stroke, and the passive skill unlock levels from GameSetting. The draw
 * tests count many draws with Shares and compare each id's share to its weight over the total.
 * Table data and event handlers are static; tests that change them undo the change in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the jobs rest on, computed from the GameSetting tables.</summary>
    public class TableRuleTests
    {
        /// <summary>Draws the ids of the set many times; the share of each id.</summary>
        static Dictionary<int, double> Shares(List<ProbabilitySet> set, int draws, Func<int, int> draw)
        {
            // Every id starts at zero, so an id that is never drawn still has a share of 0 and can
            // be looked up. A drawn id that is not in the set throws at the increment below.
            var counts = set.ToDictionary(p => p.Id, p => 0);
            for (int i = 0; i < draws; i++)
            {
                counts[draw(i)]++;
            }
            // For example, 5000 hits in 20000 draws give a share of 0.25.
            return counts.ToDictionary(c => c.Key, c => c.Value / (double)draws);
        }

        [Fact]
        public void FairyDrawFollowsTheTableWeightsAndNeverPicksAZeroWeight()
        {
            using (new GameRun())
            {
                var fairies = DataCenter.FairyDataDic.Values.Cast<ProbabilitySet>().ToList();
                // The data is static, so the weight is saved here and put back in finally;
                // otherwise later tests would see a zero.
                FairyEffectData zeroed = DataCenter.FairyDataDic.Values.First();
                float weight = zeroed.Probability;
                zeroed.Probability = 0f;
                try
                {
                    // The total is taken after zeroing, so the expected shares leave the zeroed
                    // fairy out.
                    float total = fairies.Sum(f => f.Probability);
                    Dictionary<int, double> shares = Shares(fairies, 20000, i => Calculation.GetRandomIdInSet(fairies));
                    Assert.Equal(0, shares[zeroed.Id]);
                    foreach (ProbabilitySet fairy in fairies)
                    {
                        // Each share may be off by 0.02 at most, as an absolute difference.
                        Assert.InRange(shares[fairy.Id], fairy.Probability / total - 0.02, fairy.Probability / total + 0.02);
                    }
                }
                finally
                {
                    zeroed.Probability = weight;
                }
            }
        }

        [Fact]
        public void ArtifactDrawIsFixedBySeedAndFollowsTheWeightsOverSuccessiveSeeds()
        {
            using (new GameRun())
            {
                var artifacts = DataCenter.ArtifactDataDic.Values.Cast<ProbabilitySet>().ToList();
                int seed = GameSave.ArtifactRandomSeed;
                // The same seed must give the same id.
                Assert.Equal(Calculation.GetRandomIdInSet(artifacts, seed), Calculation.GetRandomIdInSet(artifacts, seed));

                // A purchase draws with the saved seed, then moves the seed on by one.
                float total = artifacts.Sum(a => a.Probability);
                // Draws with seed, seed + 1 and onward, as a run of purchases would.
                Dictionary<int, double> shares = Shares(artifacts, 20000, i => Calculation.GetRandomIdInSet(artifacts, seed + i));
                foreach (ProbabilitySet artifact in artifacts)
                {
                    Assert.InRange(shares[artifact.Id], artifact.Probability / total - 0.01, artifact.Probability / total + 0.01);
                }
            }
        }

        [Fact]
        public void DrawnTriangleIsRecognisedOnAFrameAfterTheWorkerThread()
        {
            using (var run = new GameRun())
            {
                run.Run(0.2f);
                // A stroke as the finger samples it: up-right, down-right, then back left to the start.
                var points = new List<Vector3>();
                Vector3[] corners = { new Vector3(100, 100), new Vector3(400, 400), new Vector3(700, 100), new Vector3(100, 100) };
                for (int c = 1; c < corners.Length; c++)
                {
                    for (int s = 0; s < 20; s++)
                    {
                        // Twenty samples per side, from s/20 = 0 up to 0.95, so each corner is
                        // added once and the end corner is added after the loop: 61 points.
                        points.Add(Vector3.Lerp(corners[c - 1], corners[c], s / 20f));
                    }
                }
                points.Add(corners[3]);

                GestureShape result = GestureShape.None;
                bool reported = false;
                // The result arrives only through this static event.
                GestureDetector.GestureRecognizeEvent onEnd = shape => { result = shape; reported = true; };
                GestureDetector.OnGestureRecognizeEnd += onEnd;
                try
                {
                    GestureDetector.Instance.StartAnalyze(points);
                    Assert.True(run.RunUntil(() => reported, 2f));
                    Assert.Equal(GestureShape.Triangle, result);
                }
                finally
                {
                    // Removed so that the handler doesn't catch results from other tests.
                    GestureDetector.OnGestureRecognizeEnd -= onEnd;
                }
            }
        }

        [Fact]
        public void PassiveSkillsUnlockAtTheListedHeroLevels()
        {
            // Checks both sides of the first threshold (9 and 10), and levels 800 and 5000 both
            // give 7, so the count stops rising.
            Assert.Equal(0, GameSetting.GetSkillUnlockedCount(9));
            Assert.Equal(1, GameSetting.GetSkillUnlockedCount(10));
            Assert.Equal(3, GameSetting.GetSkillUnlockedCount(60));
            Assert.Equal(7, GameSetting.GetSkillUnlockedCount(800));
            Assert.Equal(7, GameSetting.GetSkillUnlockedCount(5000));
        }
    }
}
