/*
 * Drives the level-complete popup and the finish-game state steps. On Execute, a bonus-activation
 * intent that is unprocessed and not locked makes it create and start the window. The window is
 * published on the view context as LevelCompleteView, and the intent is marked with
 * UILevelCompletionLock and IntentProcessed. Later, ReadyToFinishGame moves the finish state from
 * RequestComplete to Ready, and the next Execute switches the window to its finish screen and sets
 * PendingLeave. Bonus coin events reach the window through the AnyBonusCoins listener that
 * Initialize registers and TearDown removes. Closing the window hands control to the finish-game
 * leave delegate.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using ITask = Zalrelor.UnityCoreLib.Task.ITask<object>;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
  using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

  public class ShowLevelCompletePopupSystem
    : SystemBase, IShowLevelCompletePopupSystem, IGameplayLevelCompleteDelegate, IAnyBonusCoinsListener
  {
    /// <summary>
    /// Shared by TearDown and ClearUILocks; each clears it after use.
    /// </summary>
    private List<StateEntity> _buffer;

    private IGroup<StateEntity> _intentGroup;
    private IGroup<StateEntity> _lockGroup;

    private IGameUIController _gameUIController;
    private IOptions _options;

    private IFieldView _fieldView;
    private IGameParams _gameParams;

    private StateContext _stateContext;
    private ViewContext _viewContext;

    /// <summary>
    /// Non-null from the first window creation until Dispose, and it blocks a second window.
    /// </summary>
    private IShowLevelCompleteWindowTask _showLevelCompleteWindow;

    private IGroup<StateEntity> _listenerGroup;

    private IGroup<StateEntity> _finishGameGroup;

    public ShowLevelCompletePopupSystem(
      [NotNull] IGameUIController gameUIController,
      [NotNull] IOptions options,
      [NotNull] IFieldView fieldView,
      [NotNull] IGameParams gameParams,
      [NotNull] StateContext stateContext,
      [NotNull] ViewContext viewContext)
    {
      if (gameUIController == null)
        throw new ArgumentNullException(nameof(gameUIController));
      if (options == null)
        throw new ArgumentNullException(nameof(options));
      if (fieldView == null)
        throw new ArgumentNullException(nameof(fieldView));
      if (gameParams == null)
        throw new ArgumentNullException(nameof(gameParams));
      if (viewContext == null)
        throw new ArgumentNullException(nameof(viewContext));

      _gameUIController = gameUIController;
      _options = options;

      _fieldView = fieldView;
      _gameParams = gameParams;

      _stateContext = stateContext;
      _viewContext = viewContext;

      _buffer = new List<StateEntity>();
      // Excludes FieldViewActiveLock, so the popup waits until the field view is no longer active.
      _intentGroup = stateContext.GetGroup(
        StateMatcher.AllOf(StateMatcher.BonusActivationGameStateIntent)
                 .NoneOf(StateMatcher.IntentProcessed, StateMatcher.UILevelCompletionLock,
                   StateMatcher.FieldViewActiveLock));
      _lockGroup = stateContext.GetGroup(StateMatcher.UILevelCompletionLock);
      _listenerGroup = stateContext.GetGroup(StateMatcher.AnyBonusCoinsListener);
      _finishGameGroup = stateContext.GetGroup(StateMatcher.FinishGame);
    }

    public void Initialize()
    {
      var entity = _stateContext.CreateEntity();
      // Registers this system as the listener on a new state entity, so OnAnyBonusCoins is called
      // for bonus coin events.
      entity.AddAnyBonusCoinsListener(this);
    }

    public void TearDown()
    {
      var list = _listenerGroup.GetEntities(_buffer);

      for (int i = 0, count = list.Count; i < count; i++)
      {
        var entity = list[i];
        entity.RemoveAnyBonusCoinsListener(this);
      }

      _buffer.Clear();
    }

    public void HideFieldView()
    {
      var viewStateEntity = _viewContext.CreateEntity();
      viewStateEntity.isHideFieldView = true;
    }

    public void OnAnyBonusCoins(StateEntity entity, int coins, Position position)
    {
      // Coins are forwarded only while the window task is still executing. The field cell is
      // converted to a view point by the field view.
      if (_showLevelCompleteWindow != null && _showLevelCompleteWindow.isExecuting)
      {
        _showLevelCompleteWindow.AddCoins(coins, _fieldView.FieldPointToView(position));
      }
    }

    /// <summary>
    /// Clearing UILevelCompletionLock lets the level-completed lock system drop the
    /// bonus-activation and finish state locks.
    /// </summary>
    public void ActivateBonuses()
    {
      ClearUILocks();
    }

    /// <summary>
    /// Valid only in the RequestComplete state; any other state, or no finish info at all, is
    /// logged and ignored.
    /// </summary>
    public void ReadyToFinishGame()
    {
      if (!_stateContext.hasFinishGame)
      {
        LogError("Call ReadyToFinishGame while there is no finish game info");
        return;
      }

      if (_stateContext.finishGame.state != GameFinishState.RequestComplete)
      {
        LogError("Call ReadyToFinishGame in invalid finish game state <" + _stateContext.finishGame.state + ">");
        return;
      }

      _stateContext.ReplaceFinishGameState(GameFinishState.Ready);
    }

    #region IDisposable
    public void Dispose()
    {
      _showLevelCompleteWindow = null;
    }
    #endregion

    public void Execute()
    {
      // The intent branch takes priority; the finish-screen step is checked only in frames with no
      // pending intent.
      if (_intentGroup.count > 0)
      {
        if (_showLevelCompleteWindow != null)
        {
          LogError("Attempt to show another level completed window!");
          return;
        }

        // Expects a single matching intent.
        var intentEntity = _intentGroup.GetSingleEntity();
        var sc = _stateContext;

        // Example: bonus 30 and level 120 give 150 coins; with no CollectedCoins component the
        // total is 0.
        var collectedCoins = sc.hasCollectedCoins ? sc.collectedCoins.bonus + sc.collectedCoins.level : 0;
        _showLevelCompleteWindow =
          _gameUIController.CreateShowLevelCompletedWindow(
            this, _options.GetStarMultiplierByLevelDifficulty(_gameParams.difficulty), collectedCoins);
        _showLevelCompleteWindow.Execute(OnShowLevelCompletedWindowClosed);

        var viewStateEntity = _viewContext.CreateEntity();
        viewStateEntity.AddLevelCompleteView(_showLevelCompleteWindow);

        // UILevelCompletionLock holds the game-state locks through the level-completed lock system
        // until ActivateBonuses clears it. IntentProcessed keeps the intent from matching again.
        intentEntity.isUILevelCompletionLock = true;
        intentEntity.isIntentProcessed = true;
      }
      else if (_finishGameGroup.count > 0 && _stateContext.finishGame.state == GameFinishState.Ready)
      {
        if (_showLevelCompleteWindow == null)
        {
          LogError("Trying to change state while level completed window not showed!");
          return;
        }

        _showLevelCompleteWindow.SetFinishScreen();

        _stateContext.ReplaceFinishGameState(GameFinishState.PendingLeave);
      }
    }

    /// <summary>
    /// LeaveGame is called even when the window reports an error.
    /// </summary>
    private void OnShowLevelCompletedWindowClosed(ITaskResult<ITask, object> result)
    {
      if (result.error != null)
      {
        LogError(LogUtil.CreateMessage("ShowLevelCompletedWindow failed: " + result, nameof(ShowLevelCompletePopupSystem),
          nameof(OnShowLevelCompletedWindowClosed)));
      }

      var sc = _stateContext;
      var leaveGameDelegate = sc.hasFinishGame ? sc.finishGame.leaveGameDelegate : null;

      if (leaveGameDelegate != null)
      {
        leaveGameDelegate.LeaveGame();
      }
      else
      {
        LogError(LogUtil.CreateMessage("LeaveGameDelegate should be not null",
          nameof(ShowLevelCompletePopupSystem), nameof(OnShowLevelCompletedWindowClosed)));
      }
    }

    private void ClearUILocks()
    {
      var list = _lockGroup.GetEntities(_buffer);

      for (int i = 0, count = list.Count; i < count; i++)
      {
        var entity = list[i];
        entity.isUILevelCompletionLock = false;
      }

      _buffer.Clear();
    }
  }
}
