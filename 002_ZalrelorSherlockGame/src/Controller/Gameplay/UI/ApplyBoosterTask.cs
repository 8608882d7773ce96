/*
 * Applies one booster from the player's inventory. It spends the booster locally first, then
 * reports its use to the game service, and finishes successfully whatever the service answers.
 * Setup must run before Execute, and it accepts only an active booster whose count is above zero.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
    /// <summary>
    /// Задача для применения бустера.
    /// </summary>
    public class ApplyBoosterTask : GameTaskBase
    {
        private IInventoryController _inventoryController;
        private IGameService _gameService;

        /// <summary>
        /// Inventory entry set by Setup; its item is both spent locally and sent to the service.
        /// </summary>
        private IInventoryItem<BoosterType, IBoosterProduct> _booster;

        /// <summary>
        /// Создает новый экземпляр.
        /// </summary>
        /// <param name="inventoryController">Контроллер инвентаря.</param>
        /// <param name="gameService">Игровой сервис.</param>
        public ApplyBoosterTask(
            [NotNull] IInventoryController inventoryController,
            [NotNull] IGameService gameService)
        {
            if (inventoryController == null)
            {
                throw new ArgumentNullException(nameof(inventoryController));
            }

            if (gameService == null)
            {
                throw new ArgumentNullException(nameof(gameService));
            }

            this._inventoryController = inventoryController;
            this._gameService = gameService;
        }

        /// <summary>
        /// Подготавливает.
        /// </summary>
        /// <param name="booster">Бустер.</param>
        public void Setup(
            [NotNull] IInventoryItem<BoosterType, IBoosterProduct> booster)
        {
            if (booster == null)
            {
                throw new ArgumentNullException(nameof(booster));
            }

            // An inactive booster or a stack with count 0 or less is rejected, so only a stack
            // that could be spent at setup time is accepted.
            if (!booster.item.IsActive() || booster.count <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(booster));
            }

            this._booster = booster;

            this.SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!this.CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // Списываем средства
            this._inventoryController.SpendBooster(
                this._booster.item, ItemSpendContext.Apply);

            // На сервер
            this._gameService.UseBooster(this._booster.item, this.OnUseBoosterCompleted);
        }

        #region OnTaskCompleted

        /// <summary>
        /// A service error is only logged at debug level; the local spend is left as it is, and the
        /// task still succeeds, so callers never see a failure from this step.
        /// </summary>
        private void OnUseBoosterCompleted(IResult r)
        {
            // Если не прошло, скорее всего уже кончился
            if (r.error != null)
            {
                ULog.Debug(LogUtil.CreateMessage("Use booster failed: " + r.error, "ApplyBoosterTask", "OnUseBoosterCompleted"));
            }

            this.Succeed();
        }

        #endregion

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            this._booster = null;
            this._gameService = null;
            this._inventoryController = null;
        }
    }
}
