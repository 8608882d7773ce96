using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Editor.Match3.Controller;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.LevelPlayer
{
    /// <summary>
    /// The level player (001) as the editor runs it: Match3Controller.Setup over the editor scene's
    /// InitReferenceProvider and SceneView, then the frame loop, over the data that ships with the game.
    /// </summary>
    [Collection("LaunchTests")]
    public class LevelPlayerTests
    {
        /// <summary>The game's timers read the clock, so the frames run for a time rather than a count.</summary>
        private static readonly TimeSpan MaxTime = TimeSpan.FromSeconds(60);

        [Fact]
        public void SetupStartsTheLevelAndAMatchingSwapSpendsAMove()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-level-" + Guid.NewGuid().ToString("N"));
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", DataFolder());
                int moves = 0, turns = 0;
                Exception error = null;
                // The engine's main thread: awaited tasks come back to it, not to the test runner's thread.
                var main = new Thread(() =>
                {
                    try { Play(out moves, out turns); }
                    catch (Exception e) { error = e; }
                });
                main.Start();
                main.Join();

                Assert.Null(error);
                Assert.Equal(20, moves);
                Assert.Equal(1, turns);
            }
            finally
            {
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Runs frames until the level is played; the player makes one swap that lines up three, then the
        /// frames run until the field is idle again.
        /// </summary>
        private static void Play(out int moves, out int turns)
        {
            var references = new GameObject("InitReferenceProvider").AddComponent<InitReferenceProvider>();
            new GameObject("SceneView").AddComponent<SceneView>();
            var controller = new Match3Controller();
            controller.Setup(new Match3Settings { seed = 1, level = 1 });

            var contexts = Contexts.sharedInstance;
            bool Idle() => contexts.state.hasGameState && contexts.state.gameState.current == GameState.Playing && contexts.game.isFieldIdle;
            var until = DateTime.UtcNow + MaxTime;
            while (DateTime.UtcNow < until && !Idle()) EngineLoop.RunFrames(1);

            var swap = Program.FindSwap(contexts.game);
            var field = references.gameView.fieldView;
            field.downHandler.OnPointerDown(new Vector2(swap[0].x, swap[0].y));
            EngineLoop.RunFrames(1);
            field.downHandler.OnPointerDown(new Vector2(swap[1].x, swap[1].y));
            EngineLoop.RunFrames(1);
            while (DateTime.UtcNow < until && !Idle()) EngineLoop.RunFrames(1);
            moves = contexts.state.movesState.count;
            turns = contexts.game.turnCounter.turnCount;

            controller.Dispose();
            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                UnityEngine.Object.Destroy(transform.gameObject);
            EngineLoop.RunFrames(1);
            contexts.Reset();
        }

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
