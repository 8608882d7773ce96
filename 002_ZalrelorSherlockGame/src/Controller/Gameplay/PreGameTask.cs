/*
 * Loads a level's data and turns it into the GameParams needed to start a game. Setup validates
 * and stores the level number, data layer and booster lists. DoExecute runs a resource-loading
 * child task. The completion callback builds the goals and an optional accumulative bonus through
 * the game factory, then succeeds with GameParams that bundle them with the level data and both
 * booster lists. A load error, null data, or an exception from either factory step fails the task,
 * each with its own error code.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public class PreGameTask : GameTaskBase<GameParams> {
    private int _level;
    private IGameFactory _gameFactory;
    private LevelDataLayer _levelDataLayer;
    private IResourceController _resourceController;
    private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _activeBoosters;
    private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _passiveBoosters;
    
    public PreGameTask(
        [NotNull] IResourceController resourceController,
        [NotNull] IGameFactory gameFactory) {
      if (resourceController == null) {
        throw new ArgumentNullException(nameof(resourceController));
      }
      if (gameFactory == null) {
        throw new ArgumentNullException(nameof(gameFactory));
      }

      _resourceController = resourceController;
      _gameFactory = gameFactory;
    }

    public void Setup(
        [NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters,
        [NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters,
        int level,
        LevelDataLayer levelDataLayer = LevelDataLayer.Default) {
      if (activeBoosters == null) {
        throw new ArgumentNullException(nameof(activeBoosters));
      }
      if (passiveBoosters == null) {
        throw new ArgumentNullException(nameof(passiveBoosters));
      }
      // Levels are numbered from 1, so zero or a negative level throws immediately, before any
      // loading.
      if (level <= 0) {
        throw new ArgumentOutOfRangeException(nameof(level));
      }
      // None is rejected because it does not name a data layer; it is also the value restored on
      // dispose.
      if (levelDataLayer == LevelDataLayer.None) {
        throw new ArgumentOutOfRangeException(nameof(levelDataLayer));
      }

      _level = level;
      _activeBoosters = activeBoosters;
      _levelDataLayer = levelDataLayer;
      _passiveBoosters = passiveBoosters;
      SetupComplete();
    }

    protected override void DoExecute() {
      if (!CheckIsSetupCompletedOrFail()) {
        return;
      }
      
      // The asset key combines the level number and the data layer, so the same level can be
      // loaded from different layers.
      var createResourceTask = _resourceController.CreateLoadResource<LevelData>(
          Asset.LevelData(
              _level,
              _levelDataLayer));
      // Running the load as a child task routes its result to OnLevelDataLoaded.
      ExecuteChildTask(
          createResourceTask,
          OnLevelDataLoaded);
    }

    private void OnLevelDataLoaded(
        ITaskResult<ITask<IResource<LevelData>>, IResource<LevelData>> r) {
      // After an interrupt or finish, a late load result is ignored.
      if (!isWorkingPhase) {
        return;
      }

      if (r.error == null) {
        // r.data is the loaded resource wrapper, and its data is the LevelData inside it.
        var levelData = r.data.data;

        if (levelData == null) {
          FailWith(
              GameErrorCode.LEVEL_DATA_LOAD_FAILED,
              GetReason("Level data is null", nameof(OnLevelDataLoaded)),
              Lang.gameErrorLevelDataLoadFailedMsg);
          return;
        }

        // A mismatched level number is logged and overwritten instead of failing. For example,
        // loading level 12 from a file that says 11 logs an error and then sets levelData.level to
        // 12.
        if (levelData.level != _level) {
          Zalrelor.UnityCoreLib.Core.Logger.ULog.Error(
              $"Invalid level file! (levelData.level = {levelData.level}, level = {_level})");
          levelData.level = _level;
        }

        IGoal[] goals;
        // Exceptions from goal creation are turned into a task failure with GOALS_CREATION_FAILED,
        // so they do not escape the callback.
        try {
          goals = levelData.goals.CreateGoals(_gameFactory);
        } catch (Exception e) {
          FailWithException(
              GameErrorCode.GOALS_CREATION_FAILED,
              GetReason("Goal creation failed", nameof(OnLevelDataLoaded)),
              Lang.gameErrorGoalsCreationFailedMsg,
              e);
          return;
        }

        // Stays null when the level defines no accumulative bonus, and GameParams then receives
        // null.
        IAccumulativeBonus accumulativeBonus = null;

        if (levelData.accumulativeBonus != null) {
          try {
            accumulativeBonus =
                _gameFactory.CreateAccumulativeBonus(levelData.accumulativeBonus);
          } catch (Exception e) {
            FailWithException(
                GameErrorCode.ACCUMULATIVE_BONUS_CREATION_FAILED,
                GetReason("Accumulative bonus creation failed", nameof(OnLevelDataLoaded)),
                Lang.gameErrorAccumulativeBonusCreationFailedMsg,
                e);
            return;
          }
        }

        Succeed(
            new GameParams(
                goals,
                levelData,
                _activeBoosters,
                _passiveBoosters,
                accumulativeBonus));
      } else {
        // This branch passes errorDomain explicitly and the loader's error as the cause. The
        // null-data branch above uses the same error code but has no cause.
        FailWith(
            errorDomain,
            GameErrorCode.LEVEL_DATA_LOAD_FAILED,
            "Load level data failed",
            Lang.gameErrorLevelDataLoadFailedMsg,
            r.error);
      }
    }

    protected override void DoInterrupt() {
    }

    /// <summary>
    /// Resets the fields to their invalid values (level 0, layer None) and drops all references,
    /// including the caller's booster lists.
    /// </summary>
    protected override void DoManagedDispose() {
      _level = 0;
      _levelDataLayer = LevelDataLayer.None;
      _resourceController = null;
      _gameFactory = null;
      _activeBoosters = null;
      _passiveBoosters = null;
    }
  }
}
