/*
 * Plays level 1 through the example's PlayLevel on a separate thread, with environment variables
 * pointing at a fresh temporary root and the game's shipped data folder. The thread keeps the exit
 * code, the final game state, the count of activated bonus moves and any exception. Its finally
 * destroys every root game object, runs a frame and resets the shared contexts. The outer finally
 * restores the logger and both variables and deletes the temporary root.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.LevelPlayer
{
    /// <summary>
    /// The level player (001) as the editor runs it: the example's PlayLevel sets Match3Controller up over the
    /// level editor's scene and plays the level, over the data that ships with the game.
    /// </summary>
    [Collection("LaunchTests")]
    public class LevelPlayerTests
    {
        [Fact]
        public void LevelIsPlayedToItsEndAndWonAfterItsBonusMoves()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-level-" + Guid.NewGuid().ToString("N"));
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA" };
            // Saved values are null where a variable was unset, and setting a variable to null
            // removes it, so the restore puts back either case.
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", DataFolder());
                // The exit code starts at -1, so a run that throws before PlayLevel returns also
                // fails the exit-code assertion.
                int exitCode = -1, bonusMoves = 0;
                var state = GameState.None;
                Exception error = null;
                // The engine's main thread: awaited tasks come back to it, not to the test runner's thread.
                var main = new Thread(() =>
                {
                    var contexts = Contexts.sharedInstance;
                    try
                    {
                        exitCode = Program.PlayLevel(1);
                        state = contexts.state.gameState.current;
                        bonusMoves = contexts.state.movesState.activatedCount;
                    }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                            UnityEngine.Object.Destroy(transform.gameObject);
                        // Unity applies Destroy at the end of a frame, so one frame runs before
                        // the contexts are reset.
                        EngineLoop.RunFrames(1);
                        contexts.Reset();
                    }
                });
                main.Start();
                // Join blocks until the thread ends, so the captured values are read only after
                // they are written.
                main.Join();

                Assert.Null(error);
                Assert.Equal(0, exitCode);
                Assert.Equal(GameState.Finished, state);
                Assert.True(bonusMoves > 0);
            }
            finally
            {
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the data folder is
        /// found relative to the test's own folder, not the working directory.
        /// </summary>
        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
