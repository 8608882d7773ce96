using System;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер состояний приложения.</summary>
    public interface IApplicationStateManager: IDisposable
    {
        /// <summary>
        /// Добавляет обработчик состояния.
        /// </summary>
        /// <param name="stateHandler">Обработчик состояния.</param>
        void AddStateHandler(IApplicationStateHandler stateHandler);

        /// <summary>
        /// Удаляет обработчик состояния.
        /// </summary>
        /// <param name="stateHandler">Обработчик состояния.</param>
        void RemoveStateHandler(IApplicationStateHandler stateHandler);
    }
}
