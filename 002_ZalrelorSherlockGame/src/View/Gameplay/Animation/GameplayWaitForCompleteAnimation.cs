/*
 * Task that finishes when another animation finishes. DoExecute only subscribes to the wrapped
 * animation's completion. The callback calls Succeed while this task is still working, whatever
 * result the wrapped animation had. OnComplete unsubscribes without stopping or disposing the
 * wrapped animation, which stays owned by whoever created it.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Анимация, ожидающая завершения проигрывания другой анимации.
    /// </summary>
    public class GameplayWaitForCompleteAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        #region Поля

        /// <summary>
        /// Not owned; dispose only drops the reference.
        /// </summary>
        private IAnimation _animation;

        #endregion

        #region Конструкторы

        /// <param name="animation">Анимация, которую необходимо дождаться.</param>
        public GameplayWaitForCompleteAnimation(
            [NotNull] IAnimation animation)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            _animation = animation;
        }

        #endregion

        #region Методы

        protected override void DoExecute()
        {
            // Дожидаемся завершения анимации
            _animation.AddOnCompleteCallback(OnAnimationCompleted);
        }

        protected override void OnComplete()
        {
            // Отключим слежку за анимацией, её удалят, когда это нужно
            _animation.RemoveOnCompleteCallback(OnAnimationCompleted);

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _animation = null;
        }

        /// <summary>
        /// The taskResult is not inspected, so a failed wrapped animation still ends this task
        /// successfully. The guard ignores a callback that arrives once this task has left its
        /// working phase.
        /// </summary>
        private void OnAnimationCompleted(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            Succeed();
        }

        #endregion
    }
}
