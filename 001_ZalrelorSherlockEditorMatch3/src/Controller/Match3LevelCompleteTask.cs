using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Model.Prize;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// Stands in for the level-complete window: the bonuses run from the next frame (the window would
    /// open first), the game is ready to finish once they are done and the prizes are known, and the
    /// task succeeds on the finish screen.
    /// </summary>
    public class Match3LevelCompleteTask : Match3TaskBase, IShowLevelCompleteWindowTask
    {
        private IGameplayLevelCompleteDelegate _delegate;
        private ICoroutineRunner _coroutineRunner;
        private bool _bonusesCompleted;
        private bool _prizesSet;

        public Match3LevelCompleteTask([NotNull] IGameplayLevelCompleteDelegate gameplayLevelCompleteDelegate,
            [NotNull] ICoroutineRunner coroutineRunner)
        {
            _delegate = gameplayLevelCompleteDelegate ?? throw new ArgumentNullException(nameof(gameplayLevelCompleteDelegate));
            _coroutineRunner = coroutineRunner ?? throw new ArgumentNullException(nameof(coroutineRunner));
        }

        protected override LogSection defaultLogSection => LogSection.Gameplay;

        public void BonusActivationCompleted()
        {
            _delegate.HideFieldView();
            _bonusesCompleted = true;
            ReadyToFinishGame();
        }

        public void SetPrizes(IReadOnlyList<IPrize> prizeList, Action consumePrize)
        {
            _prizesSet = true;
            ReadyToFinishGame();
        }

        public void SetFinishScreen()
        {
            Succeed();
        }

        public void AddCoins(int coins, Vector3 position)
        {
        }

        protected override void DoExecute()
        {
            _coroutineRunner.InvokeCoroutine(ActivateBonuses());
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _delegate = null;
            _coroutineRunner = null;
        }

        private IEnumerator ActivateBonuses()
        {
            yield return null;
            if (isWorkingPhase)
            {
                _delegate.ActivateBonuses();
            }
        }

        private void ReadyToFinishGame()
        {
            if (isWorkingPhase && _bonusesCompleted && _prizesSet)
            {
                _delegate.ReadyToFinishGame();
            }
        }
    }
}
