/*
 * Builds the tasks that drive starting, showing, playing and finishing a level. Most create
 * methods resolve a task from the dependency container, configure it through its Setup method and
 * return it without executing it. Two methods work differently: CreateShowGame hands off to the UI
 * controller, and CreateKitOfMovesExtendedCheckout constructs its task directly from the
 * controllers held here plus the caller's arguments. Some methods check arguments themselves, so
 * bad input throws at creation time; the others rely on the task's Setup to do that. Disposal
 * nulls the held controllers, so the two non-container methods cannot be used after it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public class GameTaskFactory : 
    FactoryByDependencyInjection,
  IGameTaskFactory {
    /// <summary>
    /// Kept only for the methods that do not go through Resolve: CreateShowGame uses the UI
    /// controller, and the checkout task takes the other two.
    /// </summary>
    private IUIController _uiController;
    private IGameUIController _gameUiController;
    private IInventoryController _inventoryController;

    public GameTaskFactory(
      [NotNull] IGameUIController gameUIController,
      [NotNull] IUIController uiController,
      [NotNull] IInventoryController inventoryController,
      [NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection) {
      // uiController has no null check here, unlike the other two controllers.
      if (gameUIController == null) {
        throw new ArgumentNullException(nameof(gameUIController));
      }
      if (inventoryController == null) {
        throw new ArgumentNullException(nameof(inventoryController));
      }

      _uiController = uiController;
      _inventoryController = inventoryController;
      _gameUiController = gameUIController;
    }

    /// <summary>
    /// A defaulted playLevelParams has isReplay, autoStart and skipGoals all false.
    /// </summary>
    public ITask<IGameplay> CreateStartLevel(
        IPlayer player,
        IGameplayTriggerStorage triggerStorage,
        PlayLevelParams playLevelParams = default) {
      if (player == null) {
        throw new ArgumentNullException(nameof(player));
      }

      // Setup must run before the task is returned. Tasks such as PlayLevelTask and PreGameTask
      // fail on execution if setup was never completed.
      var task = Resolve<StartLevelTask>();
      task.Setup(player, triggerStorage, playLevelParams);
      return task;
    }

    public ITask<object> CreateStartGameplay(IGameplay gameplay) {
      if (gameplay == null) {
        throw new System.ArgumentNullException(nameof(gameplay));
      }

      var task = Resolve<StartGameplayTask>();
      task.Setup(gameplay);
      return task;
    }

    public ITask<GameParams> CreatePreGame(
        IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters,
        IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters,
        int level,
        LevelDataLayer levelDataLayer = LevelDataLayer.Default) {
      // There are no checks here, but PreGameTask.Setup throws on null booster lists, on a level
      // of zero or less, and on LevelDataLayer.None. Invalid input therefore still throws when
      // this method is called.
      var task = Resolve<PreGameTask>();
      task.Setup(activeBoosters, passiveBoosters, level, levelDataLayer);
      return task;
    }

    public ITask<IGameplay> CreateStartGame(
        IGameParams gameParams,
        IGameplayTriggerStorage triggerStorage,
        PlayLevelParams playLevelParams = default) {
      var task = Resolve<StartGameTask>();
      task.Setup(gameParams, triggerStorage, playLevelParams);
      return task;
    }

    public ITask<object> CreateShowGame(
        IGameBackgroundAsset backgroundAsset,
        IGameParams gameParams) {
      // Nothing is resolved from the container; the UI controller builds the task itself.
      return _uiController.CreateShowGameTask(
        backgroundAsset,
        gameParams);
    }

    public ITask<StartLevelWindowCloseData> CreateShowStartLevelWindow(
        IGameParams gameParams,
        IUIStartLevelWindow window,
        StartLevelWindowState windowState = StartLevelWindowState.Normal) {
      if (gameParams == null) {
        throw new System.ArgumentNullException(nameof(gameParams));
      }
      if (window == null) {
        throw new System.ArgumentNullException(nameof(window));
      }

      var task = Resolve<ShowStartLevelWindowTask>();
      task.Setup(window, gameParams, windowState);
      return task;
    }

    public ITask<ExitLevelWindowCloseData> CreateShowExitLevelWindow(
        IUIExitLevelWindow window,
        IModelList<IGoal> goals,
        IGameplay gameplay,
        bool isUnlimitedLivesActive,
        bool isBoosterUsed) {
      if (window == null) {
        throw new ArgumentNullException(nameof(window));
      }
      // An empty goal list is rejected the same way as a null one, with a single exception type
      // that covers both cases.
      if (goals == null || goals.Count == 0) {
        throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException(nameof(goals), goals);
      }
      if (gameplay == null) {
        throw new ArgumentNullException(nameof(gameplay));
      }

      var task = Resolve<ShowExitLevelWindowTask>();
      task.Setup(window, goals, gameplay, isUnlimitedLivesActive, isBoosterUsed);
      return task;
    }

    /// <summary>
    /// No argument checks here; any validation is left to ShowBoosterPurchaseTask.Setup.
    /// </summary>
    public ITask<AlertOption> CreateShowBoosterPurchase(
        IUIBoosterPurchaseWindow window,
        IBoosterProduct boosterProduct,
        IGameParams gameParams) {
      var task = Resolve<ShowBoosterPurchaseTask>();
      task.Setup(window, boosterProduct, gameParams);
      return task;
    }

    public ITask<object> CreateFailLevelTask(
        IGame game,
        IGameParams gameParams,
        IFinishGameHandler handler,
        int moves,
        FinishGameReason reason) {
      // moves and reason are passed through unchanged; the task decides how to use them.
      var task = Resolve<FailGameTask>();
      task.Setup(
          game,
          gameParams,
          handler,
          moves,
          reason);
      return task;
    }

    public ITask<object> CreateCompleteLevel(
        IGame game,
        IGameParams gameParams,
        IFinishGameHandler handler,
        int moves,
        int bonusCoins) {
      var task = Resolve<CompleteGameTask>();
      task.Setup(
          game,
          gameParams,
          handler,
          moves,
          bonusCoins);
      return task;
    }

    public ITask<object> CreatePlayLevel(PlayLevelParams playLevelParams) {
      var task = Resolve<PlayLevelTask>();
      task.Setup(playLevelParams);
      return task;
    }

    public ITask<object> CreateKitOfMovesExtendedCheckout(
        IGameplay gameplay,
        IKitOfMovesExtendedProduct product) {
      // There is no Setup call. All state goes through the constructor, which throws if the
      // gameplay or either controller is null.
      var task = new KitOfMovesExtendedProductCheckoutTask(
          _gameUiController,
          _inventoryController,
          gameplay,
          product);
      return task;
    }
    
    public ITask<object> CreatePrepareGameplayAssets(
        IGameParams gameParams) {
      var task = Resolve<PrepareGameplayAssetsTask>();
      task.Setup(gameParams);
      return task;
    }

    /// <summary>
    /// Releases the controller references. The container-resolved methods still work afterwards,
    /// but CreateShowGame and the checkout method would get nulls.
    /// </summary>
    protected override void DoManagedDispose() {
      _uiController = null;
      _inventoryController = null;
      _gameUiController = null;
    }
  }
}
