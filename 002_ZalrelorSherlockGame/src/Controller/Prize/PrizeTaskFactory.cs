/*
 * Builds the tasks of the prize module. The controllers that ConsumePrizeTask needs are injected
 * once through the constructor and passed on to each consume task it creates. The window task is
 * instead resolved from the dependency-injection container and then configured with Setup.
 * CreatePrizeIconsLoader narrows the prize list to prizes whose icons are not yet loaded, and it
 * creates a loading task only when some remain. ShowInvestigationPrizeWindowTask uses that loader
 * as its prepare step.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    /// <summary>
    /// Factory of tasks for prize module.
    /// </summary>
    public class PrizeTaskFactory : FactoryByDependencyInjection, IPrizeTaskFactory
    {
        private ILivesController _livesController;
        private IOptionsController _optionsController;
        private IPlayerController _playerController;
        private IResourceController _resourceController;
        private IInventoryController _inventoryController;

        public PrizeTaskFactory(
            [NotNull] ILivesController livesController,
            [NotNull] IOptionsController optionsController,
            [NotNull] IPlayerController playerController,
            [NotNull] IResourceController resourceController,
            [NotNull] IInventoryController inventoryController,
            [NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
            if (livesController == null) throw new ArgumentNullException(nameof(livesController));
            if (optionsController == null) throw new ArgumentNullException(nameof(optionsController));
            if (playerController == null) throw new ArgumentNullException(nameof(playerController));
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (inventoryController == null) throw new ArgumentNullException(nameof(inventoryController));

            _livesController = livesController;
            _optionsController = optionsController;
            _playerController = playerController;
            _resourceController = resourceController;
            _inventoryController = inventoryController;
        }

        public ITask<object> CreateShowInvestigationPrizeWindow(IUIInvestigationRewardWindow investigationRewardWindow, IReadOnlyList<IPrize> prizeList)
        {
            if (investigationRewardWindow == null) throw new ArgumentNullException(nameof(investigationRewardWindow));
            // Both arguments are validated before resolving, so an invalid call never creates a
            // task.
            if (prizeList == null || prizeList.Count <= 0) throw new ArgumentNullOrEmptyException(nameof(prizeList), prizeList);

            // Resolving from the container injects the task's own dependencies. Setup then stores
            // the window and the prizes; the task is not ready to run until Setup has been called.
            var task = Resolve<ShowInvestigationPrizeWindowTask>();
            task.Setup(investigationRewardWindow, prizeList);

            return task;
        }

        public ITask<object> CreateConsumePrize(IPrize prize)
        {
            // The current options object is read when the task is created. A null prize is
            // rejected by the ConsumePrizeTask constructor, not here.
            return new ConsumePrizeTask(_playerController, _livesController, _inventoryController, prize, _optionsController.options);
        }

        public ITask<object> CreatePrizeIconsLoader(IReadOnlyList<IPrize> prizeList)
        {
            var resourceController = _resourceController;
            // Maps each prize to its icon asset, and a null prize to a null asset.
            Func<IPrize, Model.Resources.IAsset> getAssetFunc = (prize) =>
            {
                if (prize == null)
                {
                    return null;
                }

                return Model.Resources.Asset.GetPrizeIcon(prize);
            };
            // The same mapping is used here to drop prizes whose icons are already loaded, and
            // again later by the loading task.
            prizeList = resourceController.FilterNotLoaded(prizeList, getAssetFunc);

            // Returns null instead of a task when no icons are left to load.
            if (prizeList == null || prizeList.Count <= 0)
            {
                return null;
            }

            // Create task to load prize icons.
            return new LoadModelIconsTask<IPrize>(resourceController, prizeList, getAssetFunc);
        }

        protected override void DoManagedDispose()
        {
            _livesController = null;
            _optionsController = null;
            _playerController = null;
            _resourceController = null;
            _inventoryController = null;
        }
    }
}
