/*
 * Shows the accumulative bonus: an icon, a circular progress marker, and animations for adding
 * charge and for activation. Setup stores the task and animation factories and the bonus model.
 * AnimateAddLightning and PlayActivationAnimation push animations into one lazily created task
 * queue, and each caller's completion action is recorded in a dictionary keyed by the animation;
 * OnAnimationCompleted looks it up and removes it. Lightning effects run outside the queue and are
 * tracked in a separate list. While activation is pending, new lightning requests skip animating
 * and complete at once.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus
{
    /// <summary>
    /// Представление накопительного бонуса.
    /// </summary>
    public class UIAccumulativeBonus : UIAccumulativeProgressBar, IUIAccumulativeBonus
    {
        public const float SECONDS_PROGRESS = 1.6f;

        /// <summary>
        /// Радиус заполнения.
        /// </summary>
        private const float RADIUS = 81;

        /// <summary>
        /// Прогресс заполнения.
        /// </summary>
        [SerializeField]
        private UITransformComponentField _progressTransform;

        /// <summary>
        /// Цвет прогресса.
        /// </summary>
        [SerializeField]
        private UISpineAnimatedColorField _progressColor;

        /// <summary>
        /// Анимация молнии.
        /// </summary>
        [SerializeField]
        private UISpineAnimatedField _lightningAnimation;

        /// <summary>
        /// Анимация активации бонуса.
        /// </summary>
        [SerializeField]
        private UISpineAnimatedField _activationAnimation;

        /// <summary>
        /// Бонусная модель.
        /// </summary>
        private IAccumulativeBonus _bonus;

        /// <summary>
        /// Задачи общие для приложения.
        /// </summary>
        private ICommonTaskFactory _commonFactory;

        /// <summary>
        /// Анимации на экране.
        /// </summary>
        private IUIAnimationFactory _animationFactory;

        /// <summary>
        /// Очередь для запуска анимации.
        /// </summary>
        private ITaskQueue _queue;

        /// <summary>
        /// Список анимации молнии.
        /// </summary>
        private List<ITask<object>> _lightningAnimations;
        
        /// <summary>
        /// Пулл молний на панели.
        /// </summary>
        private List<IUIAnimated> _lightningsPull;

        /// <summary>
        /// Флаг анимации включенно активации бонуса.
        /// </summary>
        private bool _isActivationBonusProceed;

        /// <summary>
        /// Словарь содержащий таск и действие после его завершения.
        /// </summary>
        private IDictionary<ITask<object>, Action> _callBackList;

        #region - Public -

        public IUISpineAnimatedColor progressColor => _progressColor?.value;

        public IAccumulativeBonus currentBonus => _bonus;
        public IUIAnimated activateAnimation => _activationAnimation?.value;

        /// <summary>
        /// Returns the world position of this component's transform, not its local position.
        /// </summary>
        public Vector3 chargeSourcePosition => transform.position;

        /// <summary>
        /// Задать начальные значения.
        /// </summary>
        /// <param name="commonFactory">Общие задачи.</param>
        /// <param name="animationFactory">Анимации.</param>
        /// <param name="bonus">Бонус.</param>
        public void Setup(ICommonTaskFactory commonFactory, IUIAnimationFactory animationFactory, IAccumulativeBonus bonus)
        {
            // Both factories are required, because the animations and the queue are created from
            // them later. The bonus may be null.
            if (commonFactory == null)
            {
                throw new ArgumentNullException(nameof(commonFactory));
            }

            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }

            _commonFactory = commonFactory;
            _animationFactory = animationFactory;
            _bonus = bonus;

            if (bonus != null)
            {
                SetIcon(bonus.iconRes);
            }

            // A null bonus is shown as empty progress, 0.
            var progress = bonus?.progress ?? 0;

            // Скрываем прогресс бонуса, если он нулевой и бонус только что поставили в очередь.
            if (_progressColor?.value != null && progress.Equals(0f))
            {
                // Zero progress makes the progress color fully transparent white. A non-zero value
                // leaves the current color untouched here.
                var progressColor = Color.white;
                progressColor.a = 0;
                _progressColor.value.color = progressColor;
            }

            // Progress is assigned even when the bonus is null, which resets the display to 0.
            this.progress = progress;
        }

        public void CheckSetActive(bool value)
        {
            // The panel is shown only when asked and a bonus is set. Without a bonus it is hidden
            // even when the argument is true.
            value = value && _bonus != null;
            SetActive(value);
        }

        public void AnimateAddLightning(int count, Action didComplete)
        {
            // During activation the request is not animated, and didComplete runs at once.
            if (!_isActivationBonusProceed)
            {
                if (_lightningAnimations == null)
                {
                    _lightningAnimations = new List<ITask<object>>();
                }

                if (_lightningsPull == null)
                {
                    _lightningsPull = new List<IUIAnimated>();
                }

                // Прерывание нужно только в случае, если это первая молния и очередь свободна.
                var isInterrupt = _lightningAnimations.Count == 0 && (_queue == null || !_queue.isBusy);
                // If the queue is busy, its current animation is interrupted so the new one starts
                // without waiting. isInterrupt is computed before this, and when no queue exists
                // yet the queue counts as free. For example, the first lightning on an idle panel
                // gives true, and a second one while the first still plays gives false.
                if (_queue != null && _queue.isBusy)
                {
                    _queue.current?.Interrupt();
                }

                // Анимация графального бонуса в сыщике.
                AddAnimation(_animationFactory.CreateAccumulativeBonusAnimation(isInterrupt), didComplete,
                    OnAnimationCompleted);

                // Анимация молнии.
                if (_lightningAnimation?.value != null)
                {
                    // The lightning runs immediately, outside the queue. It gets the shared list
                    // of lightning views together with the lightning animation component.
                    var animation = _animationFactory.CreateAccumulativeBonusLightningAnimation(_lightningsPull,
                        _lightningAnimation.value);

                    // The task is added to the list before Execute, so OnLightningPlayCompleted
                    // can remove it even if the task finishes at once.
                    _lightningAnimations.Add(animation);
                    animation.Execute(OnLightningPlayCompleted);
                }
            }
            else
            {
                didComplete();
            }
        }

        public void PlayActivationAnimation(Action didComplete)
        {
            // The flag is set before queuing, so any AnimateAddLightning call during activation
            // completes without animating. OnActivationAnimationCompleted clears it.
            _isActivationBonusProceed = true;
            // Вспышка на панели настройки.
            AddAnimation(_animationFactory.CreateAccumulativeBonusActivateAnimation(), didComplete,
                OnActivationAnimationCompleted);
            
            // Появление индикатора полного бонуса.
            PlaySpineAnimation("Appear", _activationAnimation, OnActivationPlayComplete);
        }

        public override String ToString() => "UIAccumulativeBonus{}";

        /// <summary>
        /// The queue is disposed, and every list and the dictionary are cleared and released.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _bonus = null;
            _commonFactory = null;
            _animationFactory = null;
            _queue?.Dispose();
            _queue = null;
            _lightningAnimation?.Dispose();
            _lightningAnimation = null;
            _progressTransform?.Dispose();
            _progressTransform = null;
            _progressColor?.Dispose();
            _progressColor = null;
            _activationAnimation?.Dispose();
            _activationAnimation = null;
            _callBackList?.Clear();
            _callBackList = null;
            _lightningAnimations?.Clear();
            _lightningAnimations = null;
            _lightningsPull?.Clear();
            _lightningsPull = null;
        }

        #endregion

        #region - Protected -

        protected override void ProgressDidChange(float value)
        {
            base.ProgressDidChange(value);

            // Maps progress to an angle on a circle that starts at the top and moves toward +x
            // first. For example, 0 gives (0, 81), 0.25 gives an angle of π/2 and (81, 0), and 0.5
            // gives (0, -81).
            var angle = Mathf.PI * 2 * value;
            var position = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle)) * RADIUS;
            if (_progressTransform?.value != null)
            {
                _progressTransform.value.position = position;
            }
        }

        #endregion

        #region - Private -

        private void OnLightningPlayCompleted(ITaskResult<ITask<object>, object> result)
        {
            // The task is removed whether or not it failed; an error is only logged.
            _lightningAnimations.Remove(result.task);

            if (result.error != null)
            {
                ULog.Error(result.error.description);
            }
        }

        private void AddAnimation(IAnimation currentAnimation, Action didComplete,
            TaskDidExecuteCallback<ITask<object>, object> didExecuteCallback)
        {
            // The dictionary and the queue are created on first use, which needs Setup to have
            // supplied the task factory.
            if (this._callBackList == null)
            {
                this._callBackList = new Dictionary<ITask<object>, Action>();
            }

            if (_queue == null)
            {
                _queue = _commonFactory.CreateQueue();
            }

            // The completion handler is attached before queuing, and didComplete is stored under
            // the animation. Adding the same animation twice throws, because Dictionary.Add
            // rejects duplicate keys.
            currentAnimation.AddOnCompleteCallback(didExecuteCallback);
            _callBackList.Add(currentAnimation, didComplete);
            _queue.Add(currentAnimation);
        }

        private void PlaySpineAnimation(String animationId, UISpineAnimatedField animatedField,
            DidComplete didComplete)
        {
            // A missing field or component skips the animation, and didComplete is then never
            // called.
            var spineAnim = animatedField?.value;
            if (spineAnim != null)
            {
                spineAnim.SetActive(true);
                spineAnim.Play(animationId, didComplete);
            }
        }

        private void OnActivationPlayComplete(IResult result)
        {
            // After "Appear" finishes, the activation animation is stopped and hidden.
            SpineAnimationCompleted(_activationAnimation);
        }

        private void OnActivationAnimationCompleted(ITaskResult<ITask<object>, object> result)
        {
            // The flag is cleared before the caller's action runs, so that action may already
            // request new lightning.
            _isActivationBonusProceed = false;
            OnAnimationCompleted(result);
        }

        private void SpineAnimationCompleted(UISpineAnimatedField field)
        {
            var animatedComponent = field?.value;
            if (animatedComponent != null)
            {
                animatedComponent.Stop();
                animatedComponent.SetActive(false);
            }
        }

        private void OnAnimationCompleted(ITaskResult<ITask<object>, object> result)
        {
            // Looks up the action that AddAnimation stored for this task, runs it, then removes
            // the entry.
            var didComplete = _callBackList?[result.task];
            if (didComplete != null)
            {
                didComplete();
                _callBackList.Remove(result.task);
            }
        }

        #endregion
    }

    /// <summary>
    /// Поле компонента представления накопительного бонуса.
    /// </summary>
    [Serializable]
    public class UIAccumulativeBonusField : SerializableField<UIAccumulativeBonus, IUIAccumulativeBonus>
    {
    }
}
