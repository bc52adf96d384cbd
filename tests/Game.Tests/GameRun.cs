using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>One run of the game as the host starts it: the time server, the engine on a fresh data folder, the
    /// layout's first scene. Disposing ends the engine and removes the folder.</summary>
    public sealed class GameRun : IDisposable
    {
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        public GameRun(bool start = true)
        {
            UnityEngine.Debug.Output = TextWriter.Null;
            TimeServer.DaytimeServer.Start();
            if (start) Start();
        }

        /// <summary>Starts (or starts again, as a new launch) on the same data folder.</summary>
        public void Start() { Engine.Start(DataFolder); }

        public void Run(float seconds) { Engine.Run(seconds); }

        /// <summary>Runs frames until the condition holds, letting the time server's answer arrive; false after the
        /// given game seconds.</summary>
        public bool RunUntil(Func<bool> condition, float seconds = 10f)
        {
            for (float t = 0f; t < seconds; t += Engine.FrameStep)
            {
                if (condition()) return true;
                Engine.Step();
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        public T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        /// <summary>Runs frames until the battle scene is up and its first monster is ready to be hit.</summary>
        public void UntilBattle()
        {
            if (!RunUntil(() => Engine.SceneName == "BattleScene" && DataCenter.Instance != null && DataCenter.Instance.CurrentEnemy.EnemyAnimation.IsAllowAttack))
                throw new InvalidOperationException("the battle did not start");
        }

        /// <summary>Taps until the condition holds; false after the given number of taps.</summary>
        public bool TapUntil(Func<bool> condition, int taps = 400)
        {
            for (int i = 0; i < taps && !condition(); i++) Tap();
            return condition();
        }

        /// <summary>A tap on the battle field, as the host's `call MainUIController.TapAttack`, then a few frames.</summary>
        public void Tap(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                SceneInstance<MainUIController>.Instance.TapAttack();
                Run(0.1f);
            }
        }

        public void Dispose()
        {
            Engine.Shutdown();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }
}
