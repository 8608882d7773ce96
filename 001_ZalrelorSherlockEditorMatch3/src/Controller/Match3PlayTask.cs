/*
 * Task that starts a level through the game controller and completes with that controller's
 * gameplay result. DoExecute calls Play with autoStart set, and the callback hands the result to
 * CompleteByChild. A result that arrives after the task has left its working phase, for example
 * after an interrupt, is dropped.
 */
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public class Match3PlayTask : Match3TaskBase
    {
        private IGameController _gameController;

        public Match3PlayTask([NotNull] IGameController gameController)
        {
            if (gameController == null)
            {
                throw new ArgumentNullException(nameof(gameController));
            }

            _gameController = gameController;
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Gameplay; }
        }

        protected override void DoExecute()
        {
            // autoStart skips the start-level window, which the editor has no use for.
            _gameController.Play(new PlayLevelParams(autoStart: true), OnPlayCompleted);
        }

        private void OnPlayCompleted(ITaskResult<ITask<IGameplay>, IGameplay> taskResult)
        {
            // Without this check a late callback would try to complete a task that was already
            // interrupted or disposed.
            if (!isWorkingPhase) return;

            // Success or failure of the play task becomes this task's own outcome.
            CompleteByChild(taskResult);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            // Clearing the reference drops the controller once the task is disposed.
            _gameController = null;
        }
    }
}
