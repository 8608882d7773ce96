/*
 * Drives a location timer marker from a mission action. It picks one of four marker states,
 * enables the click collider only for Proceed and Ready, and fills a progress bar as the action's
 * timer counts. Setup stores the action and subscribes to its PropertyChanged event and to the
 * timer's per-second and completion callbacks; each event re-derives state or progress from the
 * current action. The action field must be set before the timer property, because the timer setter
 * computes progress from both at once.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using Zalrelor.Sherlock.Game.View.UI.State;
using UnityEngine;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimerMarker
{
    /// <summary>
    /// Представление маркера таймера на локации.
    /// </summary>
    public class UILocationTimerMarker : IsoView, IUILocationTimerMarker
    {
        /// <summary>
        /// Компонент состояния.
        /// </summary>
        [SerializeField]
        private LocationTimerMarkerStateBehaviourField _stateBehaviour;

        /// <summary>
        /// Компонент прогресса.
        /// </summary>
        [SerializeField]
        private UILocationTimerMarkerProgressBarField _progressBar;

        /// <summary>
        /// Коллайдер.
        /// </summary>
        [SerializeField]
        private PolygonCollider2D _collider;

        /// <summary>
        /// Действие миссии.
        /// </summary>
        private IMissionAction _missionAction;

        /// <summary>
        /// Таймер начала выполнения.
        /// </summary>
        private ITimer _actionTimer;

        public IMissionAction missionAction => _missionAction;

        /// <summary>
        /// Swapping the timer first unsubscribes both callbacks from the previous timer, so the
        /// marker never listens to two timers. A non-null timer is then subscribed and progress is
        /// drawn at once, using the current _missionAction.
        /// </summary>
        private ITimer actionTimer
        {
            get { return _actionTimer; }
            set
            {
                _actionTimer?.RemoveOnSecondPassedCallback(OnTimerTick);
                _actionTimer?.RemoveOnCompleteCallback(OnTimerComplete);

                _actionTimer = value;

                if (value != null)
                {
                    value.AddOnSecondPassedCallback(OnTimerTick);
                    value.AddOnCompleteCallback(OnTimerComplete);
                    UpdateProgress(value, _missionAction);
                }
            }
        }

        #region - Public -

        /// <summary>
        /// Задать начальные значения.
        /// </summary>
        /// <param name="action">Действие миссии.</param>
        public void Setup(IMissionAction action)
        {
            // A null action is rejected before any listener is removed, so a failed call leaves
            // the previous subscriptions in place.
            if (action == null) throw new ArgumentNullException(nameof(action));

            // используется метод RemoveListeners, для предотвращения 
            // ситуации, в которой кто-либо вызывает метод несколько раз.
            RemoveListeners();

            // устанавливаем переменную до вызова UpdateState
            _missionAction = action;

            UpdateState(action);

            action.PropertyChanged += OnActionPropertyChanged;
            // The timer may be null here for an action that has not started.
            // OnActionPropertyChanged picks it up later, once the action has one.
            actionTimer = action.timer;
        }

        public override String ToString() => "UILocationTimerMarker{}";

        #endregion

        /// <summary>
        /// Освободить ресурсы.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _stateBehaviour?.Dispose();
            _stateBehaviour = null;

            _progressBar?.Dispose();
            _progressBar = null;

            // Setting the property to null unsubscribes from the timer before RemoveListeners
            // detaches the action handler, which still needs _missionAction set.
            actionTimer = null;
            RemoveListeners();

            _missionAction = null;
        }

        /// <summary>
        /// Удалить слушателей событий.
        /// </summary>
        private void RemoveListeners()
        {
            _actionTimer?.RemoveOnSecondPassedCallback(OnTimerTick);
            _actionTimer?.RemoveOnCompleteCallback(OnTimerComplete);

            if (_missionAction != null)
            {
                _missionAction.PropertyChanged -= OnActionPropertyChanged;
            }
        }

        /// <summary>
        /// Обработчик события завершения таймера.
        /// </summary>
        /// <param name="obj">Таймер.</param>
        private void OnTimerComplete(ITimer obj)
        {
            // Completion only re-derives the state. The progress bar keeps the last value drawn by
            // the tick handler.
            if (_missionAction != null)
            {
                UpdateState(_missionAction);
            }
        }

        /// <summary>
        /// Обработчик тика у таймера.
        /// </summary>
        /// <param name="obj">Таймер.</param>
        private void OnTimerTick(ITimer obj)
        {
            if (actionTimer != null && _missionAction != null)
            {
                UpdateProgress(actionTimer, _missionAction);
            }
        }

        /// <summary>
        /// Обработчик изменения свойств действия.
        /// </summary>
        private void OnActionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var action = _missionAction;
            if (action != null)
            {
                UpdateState(action);

                // Once the action is completed, the state just set is Completed, and the action's
                // events and the timer callbacks are detached.
                if (action.isCompleted)
                {
                    RemoveListeners();
                }

                // An action that starts after Setup gets its timer here on a later property
                // change. Once a timer is held, this step does not replace it.
                if (actionTimer == null && action.timer != null)
                {
                    actionTimer = action.timer;
                }
            }
        }

        /// <summary>
        /// Обновить состояние действия.
        /// </summary>
        /// <param name="action">Действие.</param>
        private void UpdateState([NotNull] IMissionAction action)
        {
            // With no state component nothing changes, including the collider.
            var state = _stateBehaviour?.value;
            if (state != null)
            {
                LocationTimerMarkerState newState;
                // The checks run in priority order. Completion wins over timer status, a missing
                // timer means NotStarted, and a timer that finished, stopped or shows 0 seconds
                // means Ready. For example, a running timer at 45 seconds on an unfinished action
                // gives Proceed.
                if (action.isCompleted || action.isCompleteProceed)
                {
                    newState = LocationTimerMarkerState.Completed;
                }
                else if(action.timer == null)
                {
                    newState = LocationTimerMarkerState.NotStarted;
                }
                else if (action.isTimerCompleted || !action.timer.isRunning || action.timer.valueSeconds == 0)
                {
                    newState = LocationTimerMarkerState.Ready;
                }
                else
                {
                    newState = LocationTimerMarkerState.Proceed;
                }

                state.SetState(newState);

                if (_collider != null)
                {
                    // Only markers that are running or ready take clicks. NotStarted and Completed
                    // markers have the collider disabled.
                    _collider.enabled = newState == LocationTimerMarkerState.Proceed || newState == LocationTimerMarkerState.Ready;
                }
            }
        }

        /// <summary>
        /// Обновить на компоненте значение прогресса.
        /// </summary>
        /// <param name="timer">Таймер.</param>
        /// <param name="action">Миссионное действие.</param>
        private void UpdateProgress([NotNull] ITimer timer, [NotNull] IMissionAction action)
        {
            var progressBar = _progressBar?.value;
            if (progressBar != null)
            {
                var seconds = (float)timer.valueSeconds;
                var totalSeconds = action.totalTimerSeconds;

                // A non-positive total leaves the bar full at 1 and skips the division.
                var value = 1f;
                if (totalSeconds > 0)
                {
                    // Progress grows as valueSeconds falls: 30 seconds left of 120 gives 1 - 0.25
                    // = 0.75.
                    value = 1f - seconds / totalSeconds;

                    if (value < 0 || value > 1)
                    {
                        ULog.Error(
                            $"{nameof(UILocationTimerMarker)}: Invalid progress value <{value}>, time: {seconds}, total: {totalSeconds}, action: {action}");
                        // An out-of-range value is logged and clamped. For example, 150 seconds of
                        // 120 gives -0.25, which is logged and stored as 0.
                        value = value < 0 ? 0 : 1;
                    }
                }

                progressBar.progress = value;
            }
        }
    }
}
