/*
 * Animation task that plays a DOTween tween through a tween manager and succeeds when the tween
 * completes. The tween comes from the constructor or, if none was given, from an overridable
 * CreateTween when execution starts. A missing tween fails the task with an unknown-error code.
 * Interrupting kills a playing tween and forgets it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using DG.Tweening;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Анимация, которая использует <see cref="Tween"/>.
    /// </summary>
    public class TweenAnimation : Animation
    {
        private readonly UpdateType _updateType;
        private Tween _tween;
        /// <summary>
        /// Nulled on dispose, which is why DoInterrupt checks it before killing.
        /// </summary>
        private ITweenManager _tweenManager;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tweenManager">Менеджер твинов.</param>
        /// <param name="tween">Твин.</param>
        /// <param name="updateType">Вариант обновления "действий".</param>
        public TweenAnimation([NotNull] ITweenManager tweenManager, Tween tween = null,
            UpdateType updateType = UpdateType.Normal)
        {
            if (tweenManager == null)
            {
                throw new ArgumentNullException(nameof(tweenManager));
            }

            // A tween that the manager already reports as playing is rejected.
            if (tweenManager.IsPlaying(tween))
            {
                throw new ArgumentException("Tween is playing.", nameof(tween));
            }

            _tween = tween;
            _updateType = updateType;
            _tweenManager = tweenManager;

            tween.SetUpdate(updateType);
        }

        /// <summary>
        /// Создаёт твин.
        /// </summary>
        protected virtual Tween CreateTween()
        {
            return null;
        }

        protected override void DoExecute()
        {
            if (_tween == null)
            {
                _tween = CreateTween();
                _tween.SetUpdate(_updateType);
            }

            if (_tween != null)
            {
                _tweenManager.Play(_tween, OnTweenCompleted);
            }
            else
            {
                var message = "Tween not created!";
                ULog.Error(message);

                Fail(new Error(GameErrorCode.domain, GameErrorCode.UNKNOWN, message, null));
            }
        }

        protected override void DoInterrupt()
        {
            if (_tween != null)
            {
                if (_tween.IsPlaying())
                {
                    _tweenManager?.Kill(_tween);
                }

                // Dropping the reference means a later execution asks CreateTween for a fresh
                // tween, even when one was passed to the constructor.
                _tween = null;
            }
        }

        protected override void DoManagedDispose()
        {
            _tween = null;
            _tweenManager = null;
        }

        private void OnTweenCompleted()
        {
            // A completion that arrives after the task has left its working phase, for example
            // after an interrupt, is ignored.
            if (isWorkingPhase)
            {
                Succeed();
            }
        }
    }
}
