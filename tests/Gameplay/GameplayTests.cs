using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Sherlock.Example.Host;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Editor.Match3.Controller;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;

namespace Sherlock.Tests.Gameplay
{
    /// <summary>
    /// Levels played through the game's Gameplay: swaps, matches, falls, goals, combos, boosters,
    /// running out of moves and finishing.
    /// </summary>
    public class GameplayTests
    {
        // Row 0 is the top row. A swap of (1,3) with (1,2) lines up three reds in the last row.
        private static readonly string[] Board = { "YGBRG", "BYGYR", "GRYGB", "RGRBY" };

        private static IGoal Reds(int count) =>
            new ColorElementGoal(GoalType.Collect, ElementType.Crystal, GameplayRig.Color('R'), count);

        /// <summary>
        /// Over the shipped prefabs, as the level player sets the level up: a swap that lines up three
        /// spends a move, and the field goes idle again once the effects of the match have played, with
        /// no error logged on the way.
        /// </summary>
        [Fact]
        public void SwapThatMakesAMatchPlaysItsEffectsOverTheShippedPrefabsAndTheFieldGoesIdle()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-swap-" + Guid.NewGuid().ToString("N"));
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            var errorOut = Console.Error;
            var log = new StringWriter();
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", DataFolder());
                Console.SetError(log);
                var turns = 0;
                var idle = false;
                // The engine's main thread: awaited tasks come back to it.
                var main = new Thread(() => SwapOnLevel(1, out turns, out idle));
                main.Start();
                main.Join();

                Assert.Equal(1, turns);
                Assert.True(idle);
                Assert.DoesNotContain(log.ToString().Split('\n'), l => l.StartsWith("[Error]") || l.StartsWith("[Exception]"));
            }
            finally
            {
                Console.SetError(errorOut);
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        private static void SwapOnLevel(int level, out int turns, out bool idle)
        {
            var references = new GameObject("InitReferenceProvider").AddComponent<InitReferenceProvider>();
            new GameObject("SceneView").AddComponent<SceneView>();
            var controller = new Match3Controller();
            controller.Setup(new Match3Settings { seed = level, level = level });

            var contexts = Contexts.sharedInstance;
            bool Idle() => contexts.state.hasGameState && contexts.state.gameState.current == GameState.Playing && contexts.game.isFieldIdle;
            // The game's timers read the clock, so the frames run for a time rather than a count.
            var until = DateTime.UtcNow + TimeSpan.FromSeconds(60);
            while (DateTime.UtcNow < until && !Idle()) EngineLoop.RunFrames(1);
            var swap = Program.FindSwap(contexts.game);
            references.gameView.fieldView.downHandler.OnPointerDown(new Vector2(swap[0].x, swap[0].y));
            EngineLoop.RunFrames(1);
            references.gameView.fieldView.downHandler.OnPointerDown(new Vector2(swap[1].x, swap[1].y));
            EngineLoop.RunFrames(1);
            while (DateTime.UtcNow < until && !Idle()) EngineLoop.RunFrames(1);
            turns = contexts.game.turnCounter.turnCount;
            idle = Idle();

            controller.Dispose();
            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                UnityEngine.Object.Destroy(transform.gameObject);
            EngineLoop.RunFrames(1);
            contexts.Reset();
        }

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));

        [Fact]
        public void SwapThatMakesNoMatchIsTakenBackAndSpendsNoMove()
        {
            using (var rig = new GameplayRig(5, Reds(3), Board))
            {
                var left = rig.Id(3, 3);
                var right = rig.Id(4, 3);

                rig.Swap(3, 3, 4, 3);

                Assert.Equal(left, rig.Id(3, 3));
                Assert.Equal(right, rig.Id(4, 3));
                Assert.Equal(0, rig.gameplay.turnCount);
                Assert.Equal(3, rig.goals[0].countRemaining);
                Assert.Equal(GameState.Playing, rig.gameplay.state);
            }
        }
    
        [Fact]
        public void FourInARowMakeALineComboWhereTheSwapEndedThatClearsItsColumnWhenTapped()
        {
            using (var rig = new GameplayRig(5, Reds(10), "YGBYG", "BYGBR", "GBRGB", "RRGRY"))
            {
                rig.Swap(2, 3, 2, 2);

                var combo = rig.At(2, 3);
                Assert.True(combo.hasLineCombo);
                Assert.Equal(Axis2D.Vertical, combo.lineCombo.effectAxis);
                Assert.Equal(6, rig.goals[0].countRemaining);

                // A second tap on the selected combo sets it off: it clears its column.
                var column = new[] { rig.Id(2, 0), rig.Id(2, 1), rig.Id(2, 2) };
                rig.Swap(2, 3, 2, 3);

                Assert.False(rig.Exists(combo.creationIndex));
                Assert.All(column, element => Assert.False(rig.Exists(element)));
                Assert.Equal(2, rig.gameplay.turnCount);
                Assert.Empty(rig.errors);
            }
        }

        [Fact]
        public void ATappedLineComboKeepsItsViewOnTheFieldUntilItsDestroyHasPlayed()
        {
            using (var rig = new GameplayRig(5, Reds(10), "YGBYG", "BYGBR", "GBRGB", "RRGRY"))
            {
                rig.Swap(2, 3, 2, 2);
                // The combo's own destroy takes half a second.
                Stand<IGameplayAnimationFactory>.Of(rig.animations).answers["CreateComboDestroy"] = args => rig.timed(0.5f);
                var viewId = rig.At(2, 3).viewElement.viewElementId;
                bool Shown() => rig.contexts.view.GetEntityWithId(viewId)?.hasView == true;

                rig.Tap(2, 3);
                rig.Frames(1);
                rig.Tap(2, 3);
                rig.Frames(15);
                Assert.True(Shown());
                rig.Frames(60);
                Assert.False(Shown());
                Assert.Empty(rig.errors);
            }
        }

        [Fact]
        public void TwoLineCombosSwappedTogetherClearARowAndAColumn()
        {
            using (var rig = new GameplayRig(5, Reds(10), "YGBRG", "BYGYR", "GR|GB", "RG-BY"))
            {
                // The blast is centred on one of the two combos, so it takes the row of either.
                var rows = new[]
                {
                    new[] { rig.Id(0, 2), rig.Id(1, 2), rig.Id(3, 2), rig.Id(4, 2) },
                    new[] { rig.Id(0, 3), rig.Id(1, 3), rig.Id(3, 3), rig.Id(4, 3) }
                };
                var column = new[] { rig.Id(2, 0), rig.Id(2, 1) };

                rig.Swap(2, 3, 2, 2);

                Assert.All(column, element => Assert.False(rig.Exists(element)));
                Assert.Single(rows, row => row.All(element => !rig.Exists(element)));
                Assert.Empty(rig.errors);
            }
        }

        [Fact]
        public void HammerBreaksTheTappedElementWithoutSpendingAMove()
        {
            using (var rig = new GameplayRig(5, Reds(3), Board))
            {
                var hit = rig.Id(0, 3);
                var above = rig.Id(0, 2);

                Assert.True(rig.gameplay.ActivateBooster(BoosterType.Hammer));
                rig.Frames(2);
                Assert.Equal(GameState.BoosterActivating, rig.gameplay.state);
                rig.Tap(0, 3);
                rig.Frames(60);

                Assert.False(rig.Exists(hit));
                Assert.Equal(above, rig.Id(0, 3));
                Assert.Equal(2, rig.goals[0].countRemaining);
                Assert.Equal(0, rig.gameplay.turnCount);
                Assert.Contains(rig.booster.calls, call => call.name == nameof(IApplyBooster.ApplyBooster));
                Assert.Equal(GameState.Playing, rig.gameplay.state);
                Assert.Empty(rig.errors);
            }
        }

        [Fact]
        public void RunningOutOfMovesWithGoalsLeftFailsTheLevel()
        {
            using (var rig = new GameplayRig(1, Reds(10), Board))
            {
                rig.Swap(1, 3, 1, 2);
                rig.Frames(60);

                Assert.Equal(GameState.Failed, rig.gameplay.state);
                Assert.Equal(FinishGameReason.OutOfMoves, rig.finishReason);
            }
        }

        [Fact]
        public void CompletingTheGoalsTurnsTheMovesLeftIntoCombosAndFinishesTheLevel()
        {
            using (var rig = new GameplayRig(3, Reds(3), Board))
            {
                rig.Swap(1, 3, 1, 2);
                Assert.Equal(GameState.GoalsCompleted, rig.gameplay.state);

                // The level complete window lets the leftover moves go.
                rig.levelComplete.ActivateBonuses();
                rig.Frames(300);

                Assert.Equal(GameState.Finished, rig.gameplay.state);
                Assert.Equal(2, rig.activatedMoves);
                Assert.Equal(FinishGameReason.Complete, rig.finishReason);
            }
        }
    }
}
