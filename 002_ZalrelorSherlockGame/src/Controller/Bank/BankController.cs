/*
 * Shows the bank window and completes coin pack purchases. Setup stores the collaborators and
 * registers this controller with the purchase controller as the checkout for CoinPack items. Coin
 * pack purchases then reach CreatePurchaseCheckout, which returns a checkout task from the bank
 * task factory. The bank window is built from its prefab on the first CreateShowBankWindow call
 * and kept for later calls, and each call returns the factory's show task for that window. On
 * dispose, the task factory and the window are disposed and the other references are cleared.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
    public class BankController : Controller, IBankController,
        IPurchaseCheckout<ICoinPackProduct>
    {
        /// <summary>
        /// Created on the first show request and reused after that. Disposed together with the
        /// controller.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IUIBankWindow _bankWindow;

        [DisposeMode(DisposeModeType.Required)]
        private IBankTaskFactory _taskFactory;
        private ICommonFactory _commonFactory;
        private IWindowController _windowController;

        private IPurchaseController _purchaseController;

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Bank;
            }
        }

        public void Setup(IWindowController windowController, IPurchaseController purchaseController, IBankTaskFactory taskFactory, ICommonFactory commonFactory)
        {
            if (windowController == null)
                throw new System.ArgumentNullException(nameof(windowController));
            if (purchaseController == null)
                throw new System.ArgumentNullException(nameof(purchaseController));
            if (taskFactory == null)
                throw new System.ArgumentNullException(nameof(taskFactory));
            if (commonFactory == null)
                throw new System.ArgumentNullException(nameof(commonFactory));

            _taskFactory = taskFactory;
            _commonFactory = commonFactory;
            _windowController = windowController;
            _purchaseController = purchaseController;

            // Registration happens before SetupComplete. From here on, the purchase controller can
            // route CoinPack checkouts to this controller.
            _purchaseController.RegisterCheckout(PurchaseItemType.CoinPack, this);

            SetupComplete();
        }

        public ITask<object> CreateShowBankWindow()
        {
            CheckIsSetupCompleted();

            // Only on the first call: the window is built and given a renderer factory for coin
            // pack products, with the purchase controller as its context. Later calls reuse it
            // without repeating this.
            if (_bankWindow == null)
            {
                _bankWindow = this.CreateWindowFromPrefab<IUIBankWindow>(_windowController,
                    _windowController.prefabProvider.bank);
                _bankWindow.dataRendererFactory = _commonFactory.CreateDataRendererFactory<ICoinPackProduct>();
                _bankWindow.context = _purchaseController;
            }

            return _taskFactory.CreateShowBankWindow(_bankWindow);
        }

        public ITask<object> CreatePurchaseCheckout(ICoinPackProduct purchaseable, string transactionUid)
        {
            // The null check runs before the setup check, so a null product throws
            // ArgumentNullException even before Setup.
            if (purchaseable == null)
                throw new System.ArgumentNullException(nameof(purchaseable));

            CheckIsSetupCompleted();

            return _taskFactory.CreateCoinPackProductCheckout(purchaseable);
        }

        #region IDisposable members
        /// <summary>
        /// The task factory and the window are disposed here. The window controller, the common
        /// factory and the purchase controller are only released.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _taskFactory?.Dispose();
            _taskFactory = null;

            _bankWindow?.Dispose();
            _bankWindow = null;

            _windowController = null;
            _commonFactory = null;

            _purchaseController = null;
        }
        #endregion

    }
}
