using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model.Prize;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// Stands in for the level-complete window, which the editor has no prefab for. It drives the
    /// level's end as the window does, with no window: the bonuses are activated on the next frame
    /// (the window does it after its open animation), the game is ready to finish once the bonus
    /// activation has completed and the prizes are known, and the finish screen completes the task.
    /// The finished field stays on screen.
    /// </summary>
    public class Match3ShowLevelCompleteTask : Match3TaskBase, IShowLevelCompleteWindowTask, IUpdatable
    {
        private IUpdateManager _updateManager;
        private IGameplayLevelCompleteDelegate _gameplayLevelCompleteDelegate;
        private IReadOnlyList<IPrize> _prizeList;
        private Action _consumePrize;
        private bool _bonusActivationCompleted;
        private bool _waitsForUpdate;

        public Match3ShowLevelCompleteTask([NotNull] IUpdateManager updateManager,
            [NotNull] IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate)
        {
            _updateManager = updateManager ?? throw new ArgumentNullException(nameof(updateManager));
            _gameplayLevelCompleteDelegate = gameplayLevelCompleteDelegate ??
                throw new ArgumentNullException(nameof(gameplayLevelCompleteDelegate));
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Gameplay; }
        }

        /// <summary>
        /// The caller sets its level-completion lock after Execute returns, so the bonuses are
        /// activated (the lock released) on the next update.
        /// </summary>
        protected override void DoExecute()
        {
            _waitsForUpdate = true;
            RegisterForUpdate(_updateManager);
        }

        public void Update()
        {
            StopWaiting();
            _gameplayLevelCompleteDelegate.ActivateBonuses();
        }

        public void BonusActivationCompleted()
        {
            _bonusActivationCompleted = true;
            CheckAndCallReadyToFinishGame();
        }

        public void SetPrizes(IReadOnlyList<IPrize> prizeList, Action consumePrize)
        {
            _prizeList = prizeList ?? throw new ArgumentNullException(nameof(prizeList));
            _consumePrize = consumePrize ?? throw new ArgumentNullException(nameof(consumePrize));
            CheckAndCallReadyToFinishGame();
        }

        /// <summary>
        /// No window stays open for the player to close: the prizes are consumed and the task
        /// succeeds at once.
        /// </summary>
        public void SetFinishScreen()
        {
            var consumePrize = _consumePrize;
            _consumePrize = null;
            consumePrize?.Invoke();
            Succeed();
        }

        /// <summary>
        /// No coins fly to a window; the collected coins reach the finisher from the game state.
        /// </summary>
        public void AddCoins(int coins, Vector3 position)
        {
        }

        protected override void DoInterrupt()
        {
            StopWaiting();
        }

        protected override void DoManagedDispose()
        {
            _updateManager = null;
            _gameplayLevelCompleteDelegate = null;
            _prizeList = null;
            _consumePrize = null;
        }

        private void StopWaiting()
        {
            if (_waitsForUpdate)
            {
                _waitsForUpdate = false;
                CancelUpdate();
            }
        }

        private void CheckAndCallReadyToFinishGame()
        {
            if (isWorkingPhase && _prizeList != null && _bonusActivationCompleted)
            {
                _gameplayLevelCompleteDelegate.ReadyToFinishGame();
            }
        }
    }
}
