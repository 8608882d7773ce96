/*
 * Checks that the player can pay a price in coins, and offers the bank window when they cannot.
 * DoExecute compares the player's cash with the required amount and succeeds at once if it is
 * enough. Otherwise it runs the bank window as a child task. When the window closes,
 * OnCloseBankWindow checks the cash again and either succeeds or fails with
 * PLAYER_HAS_NOT_ENOUGH_MONEY.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public class CheckEnoughMoneyTask : TaskBase
    {
        private IPlayer _player;
        private int _needCoins;
        private IBankController _bankController;

        public CheckEnoughMoneyTask(IBankController bankController, IPlayer player, int needCoins)
        {
            if (bankController == null)
                throw new ArgumentNullException("bankController");

            if (player == null)
                throw new ArgumentNullException("player");

            // Zero is allowed, and it then passes the first cash check whenever cash is not
            // negative.
            if (needCoins < 0)
                throw new ArgumentException("needCoins less than zero", "needCoins");

            _bankController = bankController;
            _player = player;
            _needCoins = needCoins;
        }

        #region Task

        protected override string errorDomain
        {
            get
            {
                return PurchaseErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Purchase;
            }
        }

        protected override void DoExecute()
        {
            // Equal counts as enough: cash 100 with needCoins 100 succeeds without showing the
            // bank.
            if (_player.cash >= _needCoins) {
                Succeed();
                return;
            }

            var bankShowTask = _bankController.CreateShowBankWindow();
            ExecuteChildTask(bankShowTask, OnCloseBankWindow);
        }

        private void OnCloseBankWindow(ITaskResult<ITask<object>, object> taskResult)
        {
            // A window result that arrives outside the working phase is ignored, so the task is
            // not completed from here.
            if (!isWorkingPhase)
                return;

            // A failed bank window is only logged. The outcome still rests on the cash check
            // below, and if the task fails the window error goes in as its cause.
            if (taskResult.error != null)
                ULog.Error("Failed show bank window { " + taskResult.error.description + "}");

            // Cash is read again because the player may have bought coins in the bank. With cash
            // 40 and needCoins 100, the task fails unless a purchase raised cash to at least 100.
            if (_player.cash >= _needCoins) {
                Succeed();
            }
            else {
                FailWith(
                    PurchaseErrorCode.PLAYER_HAS_NOT_ENOUGH_MONEY,
                    "Player does not have enough money",
                    Lang.purchaseErrorPlayerHasNotEnoughMoneyMsg,
                    taskResult.error
                );
            }
        } 

        protected override void DoInterrupt()
        {
            return;
        }

        #endregion

        #region Dispose

        protected override void DoManagedDispose()
        {
            _bankController = null;
            _player = null;
        }

        #endregion
    }
}
