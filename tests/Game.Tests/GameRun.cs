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

        /// <summary>Starts (or starts again, as a new launch) on the same data folder, with the statics a new process
        /// of the game begins with.</summary>
        public void Start()
        {
            TutorialController.IsTutorial = false;
            TaskPopup.IsShowing = false;
            HeroAnimationHandler.UniqueSkillExecuting = false;
            Engine.Start(DataFolder);
        }

        /// <summary>A later launch of the same game: into the battle, quit, the objects gone, the save changed, and in
        /// again.</summary>
        public void Restart(Action changeSave)
        {
            UntilBattle();
            Engine.Quit();
            Engine.Shutdown();
            changeSave();
            PlayerPrefs.Save();
            Start();
            UntilBattle();
        }

        /// <summary>A later launch after the given seconds away (past the first-run tutorial, which holds back the
        /// offline gold), with the save changed further.</summary>
        public void RestartAway(int seconds, Action changeSave = null)
        {
            UntilBattle();
            Assert.True(RunUntil(() => GameSave.LastEffectiveServerGameTime != -1));
            Restart(() =>
            {
                GameSave.LastEffectiveServerGameTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds;
                GameSave.GeneralTutorial = -1;
                changeSave?.Invoke();
            });
        }

        /// <summary>A new game launched again with the save changed.</summary>
        public static GameRun StartWith(Action changeSave)
        {
            var run = new GameRun();
            run.Restart(changeSave);
            return run;
        }

        /// <summary>A tap on the object at the path, by the host's `click`: its Button, else its pointer handlers, else
        /// OnMouseDown.</summary>
        public static void Click(string path) { Program.Click(path); }

        /// <summary>A drag on the object at the path through screen points, by the host's `drag`.</summary>
        public static void Drag(string path, params float[] xy) { Program.Drag(path, xy); }

        public static bool Open(string path) { return Engine.Find(path) != null; }

        /// <summary>Waits for an object of the type to show and lets its opening run.</summary>
        public T Shown<T>() where T : UnityEngine.Object
        {
            Assert.True(RunUntil(() => Find<T>() != null, 3f), typeof(T).Name + " did not show");
            Run(0.5f);
            return Find<T>();
        }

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
