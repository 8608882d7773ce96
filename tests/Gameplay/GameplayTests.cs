using System.Linq;
using Xunit;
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

        [Fact]
        public void SwapThatMakesAMatchRemovesTheThreeLetsTheOnesAboveFallAndCountsTheGoal()
        {
            using (var rig = new GameplayRig(5, Reds(3), Board))
            {
                Assert.Equal(GameState.Playing, rig.gameplay.state);
                var reds = new[] { rig.Id(0, 3), rig.Id(1, 2), rig.Id(2, 3) };
                var above = new[] { rig.Id(0, 2), rig.Id(0, 1), rig.Id(2, 2), rig.Id(1, 3) };

                rig.Swap(1, 3, 1, 2);

                Assert.All(reds, red => Assert.False(rig.Exists(red)));
                Assert.Equal(above[0], rig.Id(0, 3));
                Assert.Equal(above[1], rig.Id(0, 2));
                Assert.Equal(above[2], rig.Id(2, 3));
                // The green swapped up from the last row fell back into it.
                Assert.Equal(above[3], rig.Id(1, 3));
                Assert.True(rig.goals[0].isCompleted);
                Assert.Equal(1, rig.gameplay.turnCount);
                Assert.Empty(rig.errors);
            }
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
