using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Logger;
using System;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Менеджер для отслеживания состояния приложения.
    /// </summary>
    public class UnityApplicationStateManager
        : DisposableEntityBehaviour, IApplicationStateManager {
        /// <summary>
        /// Обработчики состояний.
        /// </summary>
        [NotNull]
        private List<IApplicationStateHandler> _handlers = new List<IApplicationStateHandler>();

        /// <summary>
        /// Игра свернута.
        /// </summary>
        private bool _isBackground;

        /// <summary>
        /// Null handlers are ignored; a second registration of the same handler throws.
        /// </summary>
        public void AddStateHandler(IApplicationStateHandler stateHandler) {
            if (stateHandler != null) {
                if (_handlers.Contains(stateHandler)) {
                    throw new ArgumentException("Attempt to register state handler has been registered already!",
                        nameof(stateHandler));
                }

                _handlers.Add(stateHandler);
            }
        }

        /// <summary>
        /// Unknown or null handlers are ignored.
        /// </summary>
        public void RemoveStateHandler(IApplicationStateHandler stateHandler) {
            if (stateHandler != null) {
                var pool = _handlers;
                var idx = pool.IndexOf(stateHandler);
                if (idx >= 0) {
                    pool.RemoveAt(idx);
                }
            }
        }

        protected override void DoManagedDispose() {
            _isBackground = false;

            _handlers.Clear();
        }

        /// <summary>
        /// Записывает в поле _isBackground информацию о том,
        /// выведена ли игра из фокуса или свернута.
        /// </summary>
        private void SetBackground(bool value) {
            _isBackground = value;
            Trace("Application background state: " + _isBackground);
            // Handlers are told on every focus or pause callback, so the same state may arrive
            // twice in a row.
            SendToHandler();
        }

        /// <summary>
        /// Проходится по обработчикам и уведомляет их о новом статусе игры.
        /// </summary>
        private void SendToHandler() {
            // The handler list is copied once, so handlers added during notification are not called
            // this time.
            var handlers = _handlers.ToArray();
            var handlerCount = handlers.Length;
            if (handlerCount > 0) {
                for (var handlerIdx = 0; handlerIdx < handlerCount; handlerIdx++) {
                    var handler = handlers[handlerIdx];
                    if (_isBackground) {
                        handler.OnApplicationBackground();
                    } else {
                        handler.OnApplicationForeground();
                    }
                }
            }
        }

        /// <summary>
        /// Переключает признак игры свернута/вывлена из фокуса.
        /// </summary>
        /// <param name="hasFocus">Выведена из фокуса.</param>
        private void OnApplicationFocus(bool hasFocus) {
            // Устанавливаем признак свернут/нет
            SetBackground(!hasFocus);
        }

        /// <summary>
        /// Переключает признак игры свернута/вывлена из фокуса.
        /// </summary>
        /// <param name="pauseStatus">Игра на паузе.</param>
        private void OnApplicationPause(bool pauseStatus) {
            // Устанавливаем признак свернут/нет
            SetBackground(pauseStatus);
        }

        private void Trace(string message) {
            Trace(LogSection.Application, message);
        }
    }
}
