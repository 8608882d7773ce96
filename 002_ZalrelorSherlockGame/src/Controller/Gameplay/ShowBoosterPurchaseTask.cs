/*
 * Shows the booster purchase window for one booster product, with showing and animation driven by
 * the ShowWindowTask base. This class supplies the preparation task, the window setup, the error
 * domain and the log section. Setup must receive the window, product and game params before the
 * task runs. Preparation loads booster images for the game params' active and passive booster
 * lists before the window is filled with the product.
 */
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.UnityCoreLib.Task;
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class ShowBoosterPurchaseTask : ShowWindowTask<IUIBoosterPurchaseWindow, AlertOption>
    {
        private IBoosterProduct _boosterProduct;
        private IIconLoaderFactory _taskFactory;
        private IGameParams _gameParams;

        public ShowBoosterPurchaseTask(
            [NotNull] IWindowController windowController,
            [NotNull] IAudioController audioController,
            [NotNull] IUIAnimationFactory uiAnimationFactory,
            [NotNull] IIconLoaderFactory taskFactory)
            : base(windowController, audioController, uiAnimationFactory)
        {
            if (taskFactory == null)
                throw new ArgumentNullException(nameof(taskFactory));
            
            _taskFactory = taskFactory;
        }

        #region Описание задачи
        
        protected override string errorDomain => GameErrorCode.domain;
        protected override LogSection defaultLogSection => LogSection.Gameplay;

        #endregion
        
        public void Setup(
            [NotNull] IUIBoosterPurchaseWindow window, 
            [NotNull] IBoosterProduct boosterProduct,
            [NotNull] IGameParams gameParams)
        {
            // Product and params are checked here; the window is handed to the base through
            // SetupComplete.
            if (boosterProduct == null)
                throw new ArgumentNullException(nameof(boosterProduct));

            if (gameParams == null)
                throw new ArgumentNullException(nameof(gameParams));

            _boosterProduct = boosterProduct;
            _gameParams = gameParams;

            SetupComplete(window);
        }
        
        #region Подготовка

        protected override ITask<object> CreatePrepareTask()
        {
            // Images for active boosters load first and those for passive boosters after them,
            // combined into one task.
            return _taskFactory.CreateBoosterImagesLoader(_gameParams.activeBoosters)
                .Sequentially(_taskFactory.CreateBoosterImagesLoader(_gameParams.passiveBoosters), false);
        }
        
        #endregion

        protected override void DoSetupWindow()
        {
            // Runs after Setup, so _boosterProduct is set when the window receives it.
            _window.Setup(_boosterProduct);
        }

        #region DoManagedDispose

        /// <summary>
        /// Clears this class's references so the product, factory and params are not held after
        /// disposal.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _boosterProduct = null;
            _taskFactory = null;
            _gameParams = null;
        }
        #endregion
    }
}
