namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Тип записи журнала расследования
    /// </summary>
    public enum InvestigationLogEntryType : byte
    {
        /// <summary>
        /// Начато расследование
        /// </summary>
        InvestigationStarted = 1,

        /// <summary>
        /// Окончено расследование
        /// </summary>
        InvestigationCompleted = 2,

        /// <summary>
        /// Начато выполнение действия
        /// </summary>
        ActionStarted = 3,

        /// <summary>
        /// Окончено выполнение действия
        /// </summary>
        ActionCompleted = 4,

        /// <summary>
        /// Истекло время для выполнения действия
        /// </summary>
        ActionTimerUp = 5,

        /// <summary>
        /// Запущен таймер в действии
        /// </summary>
        TimerStarted = 6,
    }
}
