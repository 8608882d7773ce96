/*
 * Base task that displays an information panel over the location screen for a fixed time and then
 * removes it. DoExecute takes the view from the subclass's SetupView, hides the location screen's
 * top and bottom elements and its shadow cover, shows the view, plays an optional sound and fades
 * the view in. When the fade finishes, a coroutine waits the configured time, then fades the view
 * out or succeeds at once. OnComplete hides the view and restores the elements hidden at start.
 * Callbacks that arrive after the task has left its working phase are ignored.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    /// <summary>
    /// Контейнер для отображения информации поверх окна локации.
    /// </summary>
    public abstract class ShowInfoOverLocationScreenTask : ViewTask<object>
    {
        /// <summary>
        /// Duration of each fade. With the defaults the panel takes about 0.25 s to appear, stays 1
        /// s and takes 0.25 s to disappear, about 1.5 s in all.
        /// </summary>
        private const float ANIMATION_TIME_SECONDS = 0.25f;

        protected IUIController _uiController;
        protected IAudioController _audioController;

        /// <summary>
        /// The waiting coroutine, non-null only between the end of the open fade and the end of the
        /// hold time. DoInterrupt uses it to stop the wait.
        /// </summary>
        private ICoroutine _routine;
        private IAnimationFactory _animationFactory;
        private IAsyncManager _asyncManager;
        private IUIInfoOverLocation _view;

        /// <summary>
        /// How long the panel stays fully visible between the fades. Negative values are rejected
        /// in the constructor and zero is accepted.
        /// </summary>
        private float _showTimeSeconds;
        private bool _showOpenAnimaion;
        private bool _showCloseAnimation;
        /// <summary>
        /// SoundEffect.None means no sound is played when the panel opens.
        /// </summary>
        private SoundEffect _soundEffect;

        protected ShowInfoOverLocationScreenTask(
            [NotNull] IUIController uiController,
            [NotNull] IAudioController audioController,
            [NotNull] IAnimationFactory animationFactory,
            [NotNull] ICoroutineRunner coroutineRunner,
            [NotNull] IAsyncManager asyncManager,
            SoundEffect soundEffect,
            float showTimeSeconds = 1f,
            bool showOpenAnimation = true,
            bool showCloseAnimation = true)
            : base(coroutineRunner)
        {
            if (uiController == null) { throw new ArgumentNullException("uiController"); }
            if (audioController == null) { throw new ArgumentNullException("audioController"); }
            if (animationFactory == null) { throw new ArgumentNullException("animationFactory"); }
            if (coroutineRunner == null) { throw new ArgumentNullException("coroutineRunner"); }
            if (asyncManager == null) { throw new ArgumentNullException("asyncManager"); }
            // Only negative hold times are rejected. Zero still runs the coroutine, only with a
            // zero wait.
            if (showTimeSeconds < 0)
            {
                throw new ArgumentOutOfRangeException("showTimeSeconds", "showTimeSeconds less than zero.");
            }

            _uiController = uiController;
            _audioController = audioController;
            _coroutineRunner = coroutineRunner;
            _animationFactory = animationFactory;
            _asyncManager = asyncManager;

            _showTimeSeconds = showTimeSeconds;
            _showOpenAnimaion = showOpenAnimation;
            _showCloseAnimation = showCloseAnimation;
            _soundEffect = soundEffect;
        }

        /// <summary>
        /// Subclasses build and return the panel to show. Returning null makes the task fail with
        /// REQUIRED_VIEW_NOT_DEFINED.
        /// </summary>
        protected abstract IUIInfoOverLocation SetupView();

        protected override string errorDomain
        {
            get { return UIErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.UI; }
        }

        protected override void DoExecute()
        {
            _view = this.SetupView();
            if (_view != null)
            {
                // The task and its reason are passed as the requester, matching the Show calls in
                // OnComplete, so the same requester restores what it hid.
                _uiController.HideLocationScreenTopElements(this, GetReason());
                _uiController.HideLocationScreenBottomElements(this, GetReason());

                // Скрываем кавер полностью, т.к. панель вопросов
                // может лежать в слое под ним, если настроено так в эдиторе.
                _uiController.HideLocationShadowsCover(this, GetReason());

                _view.SetActive(true);

                if (_soundEffect != SoundEffect.None)
                    _audioController.PlaySoundEffect(_soundEffect);

                // Задаем задачу отображения
                var task = _animationFactory.CreateFade(
                    _view,
                    0.0f,
                    1.0f,
                    _showOpenAnimaion ? ANIMATION_TIME_SECONDS : 0.0f);

                this.ExecuteChildTask(task, this.OnShowAnimationComplete);
            }
            else
            {
                this.FailWith(UIErrorCode.REQUIRED_VIEW_NOT_DEFINED, "View not defined!",
                    Localization.Generated.Lang.uiErrorFailShowInfoOverLocationMsg);
            }
        }

        /// <summary>
        /// Only the hold-time coroutine is stopped here. The fades run as child tasks and are not
        /// touched.
        /// </summary>
        protected override void DoInterrupt()
        {
            if (_routine != null)
            {
                this.StopCoroutine(_routine);
                _routine = null;
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // The view is hidden whether the task succeeded or failed, and before the hidden
            // location elements are restored.
            if (_view != null)
                _view.SetActive(false);

            // _uiController is null after dispose, so this guard keeps completion from throwing in
            // that state.
            if (_uiController != null)
            {
                _uiController.ShowLocationScreenTopElements(this, GetReason());
                _uiController.ShowLocationScreenBottomElements(this, GetReason());
                _uiController.ShowLocationShadowsCover(this, GetReason());
            }
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _routine = null;

            _uiController = null;
            _animationFactory = null;
            _asyncManager = null;
            _audioController = null;
        }

        /// <summary>
        /// Runs after the open fade. It waits the hold time, then closes with a fade or succeeds
        /// directly when the close animation is disabled.
        /// </summary>
        private System.Collections.IEnumerator ShowProceed()
        {
            yield return _asyncManager.WaitForSeconds(_showTimeSeconds);

            // Cleared as soon as the wait ends, so a later interrupt does not try to stop a
            // coroutine that is already finishing.
            _routine = null;

            if (_showCloseAnimation)
            {
                var task = _animationFactory.CreateFade(
                    _view,
                    1.0f,
                    0.0f,
                    ANIMATION_TIME_SECONDS);

                this.ExecuteChildTask(task, this.OnCloseAnimationComplete);
            }
            else
            {
                this.Succeed();
            }
        }

        private void OnShowAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            // Ignore the result if the task was interrupted or completed while the fade ran.
            if (!this.isWorkingPhase) { return; }

            if (taskResult.error == null)
            {
                _routine = this.StartCoroutine(this.ShowProceed());
            }
            else
            {
                // A failed open fade fails the whole task, and the animation error is attached as
                // the cause.
                this.FailWith(UIErrorCode.SHOW_INFO_OVER_LOCATION_ANIMATION_FAILED, "InfoOverLocationScreen animation failed.",
                    Localization.Generated.Lang.uiErrorFailShowInfoOverLocationMsg,
                    taskResult.error);
            }
        }

        private void OnCloseAnimationComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!this.isWorkingPhase) { return; }

            // A failed close fade is only logged. The panel has already been shown for its full
            // time, so the task still succeeds.
            if (taskResult.error != null)
            {
                ULog.Error("InfoOverLocationScreen close animation failed. " + taskResult.error);
            }

            this.Succeed();
        }
    }
}
