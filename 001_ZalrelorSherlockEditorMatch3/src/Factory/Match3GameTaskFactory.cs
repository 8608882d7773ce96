/*
 * Game task factory for editor play that wraps a regular GameTaskFactory built in the constructor
 * from the same controllers and injection. Level start, pre-game, gameplay start and show-game
 * tasks are handed straight to that inner factory. Asset preparation returns a task that succeeds
 * at once. Window, booster purchase, level fail and complete, play-level and kit-of-moves requests
 * throw NotImplementedException, so a game flow that reaches any of them stops with that exception
 * instead of showing UI.
 */
using System;
using Zalrelor.Sherlock.Editor.Match3.Controller;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Editor.Match3.Factory
{
    public class Match3GameTaskFactory : Game.Controller.Factory, IGameTaskFactory
    {
        /// <summary>
        /// Kept only for the Resolve helper at the end of the class.
        /// </summary>
        private Game.Component.DepencyInjection.IDependencyInjection _dependencyInjection;
        /// <summary>
        /// Every supported task is created by this inner factory; this class adds nothing to those
        /// tasks.
        /// </summary>
        private IGameTaskFactory _gameTaskFactory;

        /// <summary>
        /// The NotNull marks are annotations only: no argument is checked here, and all of them go
        /// straight to GameTaskFactory.
        /// </summary>
        public Match3GameTaskFactory([NotNull] IGameUIController gameUIController, [NotNull] IUIController uiController, [NotNull] IInventoryController inventoryController, [NotNull] Game.Component.DepencyInjection.IDependencyInjection dependencyInjection)
        {
            _dependencyInjection = dependencyInjection;
            _gameTaskFactory = new GameTaskFactory(gameUIController, uiController, inventoryController, dependencyInjection);
        }

        /// <summary>
        /// PlayLevelParams must be a value type for this default, so an omitted argument is its
        /// zero-initialized value.
        /// </summary>
        public ITask<IGameplay> CreateStartLevel(IPlayer player, IGameplayTriggerStorage triggerStorage, PlayLevelParams playLevelParams = new PlayLevelParams())
        {
            return _gameTaskFactory.CreateStartLevel(player, triggerStorage, playLevelParams);
        }

        public ITask<object> CreateStartGameplay(IGameplay gameplay)
        {
            return _gameTaskFactory.CreateStartGameplay(gameplay);
        }

        /// <summary>
        /// The level number and data layer are passed through unchanged; Default is used when no
        /// layer is given.
        /// </summary>
        public ITask<GameParams> CreatePreGame(IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters, IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters, int level, LevelDataLayer levelDataLayer = LevelDataLayer.Default)
        {
            return _gameTaskFactory.CreatePreGame(activeBoosters, passiveBoosters, level, levelDataLayer);
        }

        public ITask<IGameplay> CreateStartGame(IGameParams gameParams, IGameplayTriggerStorage triggerStorage, PlayLevelParams playLevelParams = new PlayLevelParams())
        {
            return _gameTaskFactory.CreateStartGame(gameParams, triggerStorage, playLevelParams);
        }

        /// <summary>
        /// The background asset and params pass through unchanged, so the game is shown by the
        /// regular factory.
        /// </summary>
        public ITask<object> CreateShowGame(IGameBackgroundAsset backgroundAsset, IGameParams gameParams)
        {
            return _gameTaskFactory.CreateShowGame(backgroundAsset, gameParams);
        }

        /// <summary>
        /// The start-level window cannot be created here; a flow that asks for it fails when the
        /// task is created, before any window exists.
        /// </summary>
        public ITask<StartLevelWindowCloseData> CreateShowStartLevelWindow(IGameParams gameParams, IUIStartLevelWindow window, StartLevelWindowState windowState = StartLevelWindowState.Normal)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        /// <summary>
        /// The exit-level window throws the same way, regardless of goals, lives or booster state.
        /// </summary>
        public ITask<ExitLevelWindowCloseData> CreateShowExitLevelWindow(IUIExitLevelWindow window, IModelList<IGoal> goals, IGameplay gameplay, bool isUnlimitedLivesActive, bool isBoosterUsed)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        /// <summary>
        /// Booster purchase has no window or task in the editor and throws.
        /// </summary>
        public ITask<AlertOption> CreateShowBoosterPurchase(IUIBoosterPurchaseWindow window, IBoosterProduct boosterProduct, IGameParams gameParams)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        /// <summary>
        /// Both level fail and level complete throw, so the normal finish flow cannot run through
        /// this factory.
        /// </summary>
        public ITask<object> CreateFailLevelTask(IGame game, IGameParams gameParams, IFinishGameHandler handler, int moves, FinishGameReason reason)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        public ITask<object> CreateCompleteLevel(IGame game, IGameParams gameParams, IFinishGameHandler handler, int moves, int bonusCoins)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        /// <summary>
        /// Play-level requests throw here as well.
        /// </summary>
        public ITask<object> CreatePlayLevel(PlayLevelParams playLevelParams)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        /// <summary>
        /// Checkout for the extended kit of moves throws the same way.
        /// </summary>
        public ITask<object> CreateKitOfMovesExtendedCheckout(IGameplay gameplay, IKitOfMovesExtendedProduct product)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        /// <summary>
        /// The params are ignored; the returned task succeeds as soon as it is executed, so this
        /// step loads no assets.
        /// </summary>
        public ITask<object> CreatePrepareGameplayAssets(IGameParams gameParams)
        {
            return new Match3AutoSucceedTask();
        }

        /// <summary>
        /// Nothing is released here, not even the inner factory.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
        
        /// <summary>
        /// Reads the main container of the injection given to the constructor at the time of each
        /// call.
        /// </summary>
        private T Resolve<T>() where T : class
        {
           return _dependencyInjection.main.Resolve<T>();
        }
    }
}
