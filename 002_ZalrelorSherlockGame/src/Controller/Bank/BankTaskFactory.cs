/*
 * Builds the bank's tasks. The show-window task is resolved from the dependency injection
 * container and then given its window. The icon-loading and coin pack checkout tasks are created
 * with new, using services resolved from the container at the time of the call. Arguments are
 * checked before anything is resolved: the window and the product must be non-null, and the item
 * type must not be None. The factory holds no state of its own, so its dispose does nothing.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
    public class BankTaskFactory : FactoryByDependencyInjection, IBankTaskFactory
    {
        public BankTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
        }

        public ITask<object> CreateShowBankWindow(IUIBankWindow window)
        {
            if (window == null)
                throw new System.ArgumentNullException(nameof(window));

            // Setup(window) must run before the task is used. It completes the task's setup with
            // this window.
            var task = this.Resolve<ShowBankWindowTask>();
            task.Setup(window);
            return task;
        }

        /// <summary>
        /// TIconProduct must be a reference type implementing IIconProduct. None is rejected here,
        /// and the task's constructor also rejects it.
        /// </summary>
        public ITask<object> CreateLoadIconResources<TIconProduct>(PurchaseItemType itemType)
            where TIconProduct : class, IIconProduct
        {
            if (itemType == PurchaseItemType.None)
                throw new ArgumentException("Invalid item type", nameof(itemType));

            var productStorageController = this.Resolve<IProductStorageController>();
            var resourceController = this.Resolve<IResourceController>();
            var task =
                new LoadIconProductsResourcesTask<TIconProduct>(productStorageController, resourceController, itemType);

            return task;
        }

        public ITask<object> CreateCoinPackProductCheckout(ICoinPackProduct product)
        {
            if (product == null)
                throw new System.ArgumentNullException(nameof(product));

            // Only the player controller is needed, because the checkout just credits coins to the
            // player.
            var playerController = this.Resolve<IPlayerController>();
            var task = new CoinPackProductCheckoutTask(playerController, product);

            return task;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
