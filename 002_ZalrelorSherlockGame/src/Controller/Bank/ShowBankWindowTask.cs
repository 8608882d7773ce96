/*
 * Shows the bank window filled with the coin pack products. It builds on ShowWindowTask and
 * supplies a prepare task that loads the coin pack products from storage and then loads their
 * icons. The icon task fails when no products are present, so the product load has to come first.
 * DoSetupWindow copies the stored products into a new model list and passes it to the window.
 * Setup(window) must be called after construction, and BankTaskFactory does this right after
 * resolving the task.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
    public class ShowBankWindowTask :
        ShowWindowTask<IUIBankWindow>
    {
        private IBankTaskFactory _taskFactory;
        private IProductStorageController _productStorageController;

        public ShowBankWindowTask(
            [NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            [NotNull] IProductStorageController productStorageController,
            [NotNull] IUIAnimationFactory uiAnimationFactory,
            [NotNull] IBankTaskFactory taskFactory) :
            base(windowController, audioController, uiAnimationFactory)
        {
            if (productStorageController == null)
                throw new ArgumentNullException(nameof(productStorageController));
            if (taskFactory == null)
                throw new System.ArgumentNullException(nameof(taskFactory));

            _taskFactory = taskFactory;
            _productStorageController = productStorageController;
        }

        #region WindowTaskBase members

        protected override string errorDomain
        {
            get { return BankErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Bank;
            }
        }

        /// <summary>
        /// Passes the window to SetupComplete, which records it for the base class and marks the
        /// task as set up.
        /// </summary>
        public void Setup([NotNull] IUIBankWindow window)
        {
            SetupComplete(window);
        }

        protected override ITask<object> CreatePrepareTask()
        {
            // Both tasks are built now, but they only read storage when the sequence runs them.
            var prepareProductsTask = _productStorageController.CreateLoadProducts<ICoinPackProduct>(
                PurchaseItemType.CoinPack);

            var loadIconResourcesTask = _taskFactory.CreateLoadIconResources<ICoinPackProduct>(
                PurchaseItemType.CoinPack);

            // Order matters: the icon task runs second, so it sees the products the first task
            // loaded instead of an empty list.
            var seq = new TaskSequence();
            seq.Add(prepareProductsTask);
            seq.Add(loadIconResourcesTask);

            return seq;
        }

        protected override void DoSetupWindow()
        {
            var products = _productStorageController.GetProducts<ICoinPackProduct>(
                PurchaseItemType.CoinPack);

            // Copies the products into a new list, so the window gets its own list model rather
            // than the storage list.
            var list = new List<ICoinPackProduct>();

            var count = products.count;
            for (int i = 0; i < count; i++)
            {
                list.Add(products[i]);
            }

            _window.Setup(new ModelList<ICoinPackProduct>(list));
        }
        #endregion

        #region IDisposable members
        protected override void DoManagedDispose()
        {
            _taskFactory = null;
            _productStorageController = null;
        }
        #endregion
    }

}
