/*
 * Shows the add-moves window once the player has run out of moves. Each Execute call looks for an
 * out-of-moves state in Default while the field is idle and the field view is inactive. If goals
 * and a moves state exist, it raises the out-of-moves counter and switches the state to
 * Processing. It then runs the window task through its task holder. When the task completes, a
 * success moves the state to Ready2Leave. A failure goes to the error handler, and once the
 * handler finishes, a failed-game intent with the OutOfMovesFailed reason is created. Dispose
 * interrupts any running task and drops the holder.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    /// <summary>
    /// Система, показывающая окно добавления ходов, когда ходы закончились.
    /// </summary>
    public class ApplyOutOfMovesSystem : SystemBase, IApplyOutOfMovesSystem
    {
        /// <summary>
        /// Runs the window task together with its completion callback; set to null in Dispose.
        /// </summary>
        private TaskHolder _holder;
        private GameContext _gameContext;
        private StateContext _stateContext;
        private ViewContext _viewContext;
        private IErrorHandler _errorHandler;
        private IGameUIController _gameUIController;
        public ApplyOutOfMovesSystem([NotNull] IGameUIController gameUIController,
                                     [NotNull] ICommonTaskFactory commonTaskFactory,
                                     [NotNull] StateContext stateContext,
                                     [NotNull] GameContext gameContext,
                                     [NotNull] ViewContext viewContext,
                                     [NotNull] IErrorHandler errorHandler)
        {
            if (gameUIController == null)
                throw new ArgumentNullException(nameof(gameUIController));
            if (commonTaskFactory == null)
                throw new ArgumentNullException(nameof(commonTaskFactory));
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            if (viewContext == null)
                throw new ArgumentNullException(nameof(viewContext));
            if (errorHandler == null)
                throw new ArgumentNullException(nameof(errorHandler));

            _gameUIController = gameUIController;
            _stateContext = stateContext;
            _gameContext = gameContext;
            _viewContext = viewContext;
            _errorHandler = errorHandler;
            // Each system instance gets its own holder, so Dispose interrupts only this system's
            // window.
            _holder = commonTaskFactory.CreateHolder();
        }

        public void Execute()
        {
            var holder = _holder;
            var stateContext = _stateContext;

            // The Default check keeps the window from opening twice, because the state leaves
            // Default before the task starts.
            if (stateContext.hasOutOfMoves &&
                stateContext.outOfMoves.state == OutOfMovesState.Default &&
                _gameContext.isFieldIdle &&
                !_viewContext.isFieldViewActive)
            {
                // Goals may be missing at two levels: the goals component itself, or its current
                // list.
                var goals = stateContext.goals?.current;
                var movesState = stateContext.hasMovesState
                        ? stateContext.movesState
                        : null;
                // The window needs a non-empty goal list and a moves state; otherwise nothing is
                // changed.
                if (goals != null && goals.Count > 0 && movesState != null)
                {
                    // Example: a stored count of 0 becomes 1, which is saved and passed to the
                    // window, so the first window sees 1 and the second sees 2.
                    var outOfMovesCount = movesState.outOfMovesCount;
                    outOfMovesCount++;
                    // Only the fourth value changes; count, addedCount and activatedCount are
                    // copied back unchanged.
                    stateContext.ReplaceMovesState(
                            movesState.count,
                            movesState.addedCount,
                            movesState.activatedCount,
                            outOfMovesCount);
                    // Set before the task starts, so Execute calls made while the window is open
                    // no longer match the Default guard.
                    stateContext.ReplaceOutOfMoves(OutOfMovesState.Processing);
                    holder.Execute(
                            _gameUIController.CreateShowAddMovesWindow(goals, outOfMovesCount),
                            OnShowAddMovesCompleted);
                }
                else
                {
                    // The state stays Default on this path, so these warnings repeat on every
                    // Execute while the other guards still hold.
                    if (goals == null || goals.Count <= 0)
                        LogWarn($"Goals is empty or not found ({goals})");
                    if (movesState == null)
                        LogWarn($"Moves state not found");
                }
            }
        }

        /// <summary>
        /// Completion callback of the window task; it decides whether play leaves the out-of-moves
        /// state normally or ends in failure.
        /// </summary>
        private void OnShowAddMovesCompleted(ITaskResult<ITask<object>, object> result)
        {
            if (result.error == null)
            {
                // Ready2LeaveOutOfMovesStateSystem moves this state on to Leaving.
                _stateContext.ReplaceOutOfMoves(OutOfMovesState.Ready2Leave);
            }
            else
            {
                LogError($"ShowAddMoves failed: {result.error}");
                _errorHandler.HandleError(result.error, OnHandleErrorCompleted, true);
            }
        }

        /// <summary>
        /// The result is not inspected; any completion of error handling ends the game as failed.
        /// </summary>
        private void OnHandleErrorCompleted(IResult result)
        {
            var stateEntity = _stateContext.CreateEntity();
            stateEntity.isFailedGameStateIntent = true;
            stateEntity.AddFinishGameReason(Finish.FinishGameReason.OutOfMovesFailed);
        }

        /// <summary>
        /// Can be called more than once, because the holder is nulled after the first call.
        /// </summary>
        public void Dispose()
        {
            if (_holder != null)
            {
                _holder.Interrupt();
                _holder.Dispose();
                _holder = null;
            }
        }
    }
}
