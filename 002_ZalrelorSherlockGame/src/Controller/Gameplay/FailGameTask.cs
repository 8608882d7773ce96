/*
 * Finishes a level that ended without completion and passes no bonus coins. When isMoved is true,
 * one life is spent. The task then restarts the game if lives remain; if none remain, it goes to
 * the main location and shows the lives window there. When isMoved is false, it goes straight to
 * the main location and succeeds once the move finishes. Errors from the move are passed on
 * through CompleteByChild.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Prize;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class FailGameTask : FinishGameTask
    {
        private ILivesController _livesController;

        public FailGameTask([NotNull] ILivesController livesController, [NotNull] IInventoryController inventoryController,
            [NotNull] IUIController uiController, [NotNull] IGameController gameController, 
            [NotNull] IPrizeController prizeController, [NotNull] IGameService gameService) : 
            base(inventoryController, uiController, gameController, prizeController, gameService)
        {
            _livesController = livesController ?? throw new ArgumentNullException(nameof(livesController));
        }

        /// <summary>
        /// Unlike the complete task, the reason comes from the caller, and bonus coins are always
        /// 0.
        /// </summary>
        public void Setup([NotNull] IGame game, [NotNull] IGameParams gameParams, [NotNull] IFinishGameHandler handler, 
            int moves, FinishGameReason reason)
        {
            SetupComplete(game, gameParams, handler, moves, reason, 0);
        }

        protected override void ProceedFinish()
        {
            // The life is spent before ShowOffer reads the lives. So if the spend lowers the count
            // from 1 to 0, the task leaves for the main location instead of restarting.
            if (isMoved)
            {
                _livesController.SpendLives(1, ItemSpendContext.LevelFailed);
            }

            ShowOffer();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _livesController = null;
        }

        private void ShowOffer()
        {
            if (isMoved)
            {
                var lives = _livesController.lives;
                // Unlimited lives count as available whatever the count holds.
                var existsLives = lives.isUnlimited || lives.count > 0;

                if (existsLives)
                {
                    // This path succeeds at once without moving to the main location.
                    RestartGame();
                    Succeed();
                }
                else
                {
                    MoveToMainLocation();
                }
            }
            else
            {
                MoveToMainLocation();
            }
        }

        protected override void OnMoveToMainComplete(ITaskResult<ITask<object>, object> moveResult)
        {
            if (!isWorkingPhase) return;

            if (moveResult.error == null)
            {
                StopGamePlay();

                if (isMoved)
                {
                    ShowLivesWindow();
                }
                else
                {
                    Succeed();
                }
            }
            else
            {
                CompleteByChild(moveResult);
            }
        }

        private void ShowLivesWindow()
        {
            ExecuteChildTaskAndComplete(_livesController.CreateShowWindow());
        }
    }
}
