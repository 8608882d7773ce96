/*
 * Finishes a completed level, passing its bonus coins to the shared finish flow and raising the
 * player's level by one when the finish proceeds. When the move to the main location ends without
 * error, gameplay is stopped. The task then either succeeds at once or first runs a rate-app child
 * task. That child task runs only when appRate is 0 and the level equals the remote RateAppLevel
 * setting. A failed move is handed on through CompleteByChild, while a failed rate-app task is
 * only logged.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Prize;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class CompleteGameTask : FinishGameTask
    {
        [NotNull]
        private readonly IRemoteSettingsManager _remoteSettingsManager;
        [NotNull]
        private readonly IApplicationController _applicationController;

        /// <summary>
        /// Not readonly, unlike the fields above, because it is cleared on disposal.
        /// </summary>
        private IPlayerController _playerController;

        public CompleteGameTask([NotNull] IApplicationController applicationController, 
            [NotNull] IInventoryController inventoryController,
            [NotNull] IUIController uiController, 
            [NotNull] IGameController gameController, 
            [NotNull] IPrizeController prizeController,
            [NotNull] IPlayerController playerController,
            [NotNull] IRemoteSettingsManager remoteSettingsManager,
            [NotNull] IGameService gameService) :
            base(inventoryController, uiController, gameController, prizeController, gameService)
        {
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            _playerController = playerController ?? throw new ArgumentNullException(nameof(playerController));
            _remoteSettingsManager =
                remoteSettingsManager ?? throw new ArgumentNullException(nameof(remoteSettingsManager));
        }

        /// <summary>
        /// The finish reason is always Complete, so callers supply only the moves and bonus coins.
        /// </summary>
        public void Setup([NotNull] IGame game, [NotNull] IGameParams gameParams, [NotNull] IFinishGameHandler handler,
            int moves, int bonusCoins)
        {
            SetupComplete(game, gameParams, handler, moves, FinishGameReason.Complete, bonusCoins);
        }

        public override void LeaveGame()
        {
            MoveToMainLocation();
        }

        protected override void ProceedFinish()
        {
            _playerController.current.level++;
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _playerController = null;
        }

        protected override void OnMoveToMainComplete(ITaskResult<ITask<object>, object> moveResult)
        {
            // Returns early outside the working phase, so a callback arriving then neither stops
            // gameplay nor finishes the task.
            if (!isWorkingPhase) return;

            if (moveResult.error == null)
            {
                StopGamePlay();

                var p = _playerController.current;
                // This is an equality check, not a threshold. With the default of 5, a player with
                // appRate 0 whose level reads 5 gets the prompt, while one whose level reads 6
                // does not.
                if (p.appRate == 0 && p.level == GetRateLevel())
                {
                    ExecuteChildTask(_applicationController.CreateShowRateApp(), OnRateAppCompleted);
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

        private void OnRateAppCompleted(ITaskResult<ITask<object>, object> taskResult)
        {
            if (taskResult.error != null)
            {
                // A rate-app failure does not fail the task; it is logged and the task still
                // succeeds.
                ULog.Error($"Rate app failed with error: {taskResult.error}");
            }

            Succeed();
        }

        private int GetRateLevel()
        {
            // 5 is the default value passed to the remote lookup.
            return _remoteSettingsManager.GetInt("RateAppLevel", 5);
        }

    }
}
