/*
 * Completes a coin pack purchase by crediting the product's coin amount to the player, recorded as
 * a purchase, and then succeeding within the same DoExecute call. Because everything finishes
 * inside DoExecute, there is no pending work for DoInterrupt to stop.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
    public class CoinPackProductCheckoutTask : PurchaseCheckoutTaskBase<ICoinPackProduct>
    {
        private IPlayerController _playerController;

        public CoinPackProductCheckoutTask([NotNull] IPlayerController playerController, [NotNull] ICoinPackProduct product) : base(product)
        {
            if (playerController == null)
                throw new ArgumentNullException(nameof(playerController));

            _playerController = playerController;
        }

        #region BasePurchaseCheckoutTask members
        protected override string errorDomain
        {
            get { return BankErrorCode.domain; }
        }

        protected override void DoExecute()
        {
            // amountCoins is cast to int. The coins are added before Succeed, so success is
            // reported only after the credit.
            _playerController.AddCoins((int)_product.amountCoins, ItemAcquireContext.Purchased);
            Succeed();
        }

        protected override void DoInterrupt()
        {
        }
        #endregion

        #region IDisposable members
        protected override void DoManagedDispose()
        {
            _playerController = null;
            // Also clears the product reference held by the base class.
            _product = null;
        }
        #endregion
    }

}
