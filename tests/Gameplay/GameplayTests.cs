using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sherlock.Example.Host;
using Sherlock.Tests.Start;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Editor.Match3.Controller;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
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
            var turns = 0;
            var idle = false;
            var logged = LoggedOnLevel(1, (contexts, swap) =>
            {
                idle = swap(Program.FindSwap(contexts.game));
                turns = contexts.game.turnCounter.turnCount;
            });

            Assert.Equal(1, turns);
            Assert.True(idle);
            Assert.DoesNotContain(logged, l => !l.StartsWith("[Warning]"));
        }

        /// <summary>
        /// Over the shipped prefabs: each pair of combos that the rules join into a super combo, made side by
        /// side on the level player's field as a bonus makes a combo, swapped together plays its swap, its super
        /// combo and their effects, and the field comes to rest (a fresh level when a pair has ended the last one)
        /// with no error logged, nor the warning that the skeleton to flip and whose bones the pieces follow is missing.
        /// </summary>
        [Fact]
        public void SwapOfTwoCombosPlaysTheirSuperComboOverTheShippedPrefabsAndTheFieldGoesIdle()
        {
            ComboType line = ComboType.Line, bomb = ComboType.Bomb, dynamite = ComboType.Dynamite, rainbow = ComboType.Rainbow;
            var pairs = new[]
            {
                line, line, line, bomb, line, dynamite, bomb, bomb, bomb, dynamite, dynamite, dynamite,
                rainbow, rainbow, rainbow, line, bomb, rainbow, rainbow, dynamite
            };
            var resting = new List<string>();
            var logged = new List<string>();
            for (var next = 0; next < pairs.Length;)
            {
                logged.AddRange(LoggedOnLevel(1, (contexts, swap) =>
                {
                    do
                    {
                        var crystals = contexts.game.GetEntities().Where(e => e.isCrystal && e.isFieldElement && !e.isDestroyed)
                            .Select(e => e.position.value).ToList();
                        var left = crystals.First(p => crystals.Contains(new Position(p.x + 1, p.y)));
                        var cells = new[] { left, new Position(left.x + 1, left.y) };
                        for (var j = 0; j < 2; j++)
                        {
                            var bonus = contexts.state.CreateEntity();
                            bonus.AddBuildCombo(pairs[next + j]);
                            bonus.AddTarget(contexts.game.GetMainLayerElementAtPos(cells[j]).GetId());
                            bonus.AddAction(ActionType.Bonus, -1);
                            bonus.isReplaceElement = true;
                        }
                        var turns = contexts.game.turnCounter.turnCount;
                        if (swap(null) && swap(cells) && contexts.game.turnCounter.turnCount > turns)
                            resting.Add(pairs[next] + "+" + pairs[next + 1]);
                        next += 2;
                    } while (next < pairs.Length && contexts.state.gameState.current == GameState.Playing);
                }));
            }

            Assert.DoesNotContain(logged, l => !l.StartsWith("[Warning]") || l.Contains("Required skeleton animation not found"));
            Assert.Equal(Enumerable.Range(0, pairs.Length / 2).Select(i => pairs[i * 2] + "+" + pairs[i * 2 + 1]), resting);
        }

        /// <summary>
        /// Plays on the level player's field, as the example's PlayLevel sets it up over the shipped data, on
        /// the engine's main thread: the play is handed the contexts and a swap (the taps on two cells, none
        /// for no taps) that runs frames until the field comes to rest and tells whether it has. Returns the
        /// [Error], [Exception] and [Warning] lines logged.
        /// </summary>
        private static string[] LoggedOnLevel(int level, Action<Contexts, Func<Position[], bool>> play)
        {
            var errorOut = Console.Error;
            var log = new StringWriter();
            try
            {
                Console.SetError(log);
                Launch.Run(() =>
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("LevelEditor");
                    var field = UnityEngine.Object.FindObjectOfType<InitReferenceProvider>().gameView.fieldView;
                    var controller = new Match3Controller();
                    controller.Setup(new Match3Settings { seed = level, level = level });

                    var contexts = Contexts.sharedInstance;
                    // The field comes to rest with the level going on, or won.
                    bool Idle() => contexts.state.hasGameState && contexts.game.isFieldIdle && contexts.state.IsGameStateOneOf(
                        GameState.Playing, GameState.GoalsCompleted, GameState.BonusActivation, GameState.Finished);
                    // The game's timers read the clock, so the frames run for a time rather than a count.
                    var until = DateTime.UtcNow + TimeSpan.FromSeconds(60);
                    bool Swap(Position[] cells)
                    {
                        foreach (var cell in cells ?? new Position[0])
                        {
                            field.downHandler.OnPointerDown(new Vector2(cell.x, cell.y));
                            EngineLoop.RunFrames(1);
                        }
                        do EngineLoop.RunFrames(1);
                        while (DateTime.UtcNow < until && !Idle());
                        return Idle();
                    }
                    Swap(null);
                    play(contexts, Swap);

                    controller.Dispose();
                    Launch.Quit();
                    SAnalytics.ResetEventDispatcher();
                });
            }
            finally
            {
                Console.SetError(errorOut);
            }
            return log.ToString().Split('\n').Where(l => l.StartsWith("[Error]") || l.StartsWith("[Exception]") || l.StartsWith("[Warning]")).ToArray();
        }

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
