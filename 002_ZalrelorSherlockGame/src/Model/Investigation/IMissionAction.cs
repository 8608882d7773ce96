using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.Model.Timer;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Действие миссии.
    /// </summary>
    public interface IMissionAction : IBindableModel<IMission>, IProductTarget
    {
        /// <summary>
        /// Тип действия.
        /// </summary>
        MissionActionType type { get; }

        /// <summary>
        /// Таймер действия.
        /// </summary>
        [CanBeNull]
        ITimer timer { get; }
        
        /// <summary>
        /// Продукт для ускорения действия.
        /// </summary>
        [CanBeNull]
        ISpeedUpActionTimerProduct speedUpProduct { get; set; }

        /// <summary>
        /// Действие выполнено.
        /// </summary>
        bool isCompleted { get; }

        /// <summary>
        /// Действие начато.
        /// </summary>
        bool isStarted { get; }

        /// <summary>
        /// Флаг, что совершается обработка случая, когда время действия истекло
        /// </summary>
        bool isTimeUpProceed { get; }
        
        /// <summary>
        /// Флаг, что истекло время действия.
        /// </summary>
        bool isTimerCompleted { get; }
        
        /// <summary>
        /// Флаг, что совершается проверка завершения действия.
        /// </summary>
        bool isCompleteProceed { get; }

        /// <summary>
        /// Подпись на кнопке действия.
        /// </summary>
        string localizedDoLabel { get; }

        /// <summary>
        /// Полное время таймера.
        /// </summary>
        int totalTimerSeconds { get; }

        /// <summary>
        /// Текст мотивации.
        /// </summary>
        string localizedMotivationText { get; }

        /// <summary>
        /// Запуск действия
        /// </summary>
        void Start();

        /// <summary>
        /// Запустить таймер.
        /// </summary>
        [NotNull]
        ITimer StartTimer();

        /// <summary>
        /// Запуск обработчика истечения времени действия
        /// </summary>
        void StartTimeUpProceed();
        
        /// <summary>
        /// Действие с таймером отработало и по времени уже не выполняется
        /// </summary>
        void TimerCompleted();

        /// <summary>
        /// Запуск обработчика завершения действия
        /// </summary>
        void StartCompleteProceed();

        /// <summary>
        /// Выполнить действие.
        /// </summary>
        void Complete();

        /// <summary>
        /// Обновить состояние.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="timerStarted"></param>
        void Update(MissionActionState state, DateTime timerStarted);
    }
}
