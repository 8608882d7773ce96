namespace Zalrelor.Sherlock.Game.Model.PushNotification
{
    /// <summary>
    /// Тип оповещения.
    /// </summary>
    public enum PushNotificationType : int
    {
        /// <summary>
        /// None is the default for an unset notification type.
        /// </summary>
        None = 0,

        /// <summary>
        /// Восстановить жизни.
        /// </summary>
        RestoreLives = 1,

        /// <summary>
        /// Выполнить миссию.
        /// </summary>
        ActionTimerComplete = 2,

        /// <summary>
        /// Оповещение пользователя по первоначальным акциям приложения (только запускать один раз).
        /// </summary>
        FirstReturningNotify = 3,
        
        /// <summary>
        /// Оповещение пользователя по акциям приложения (бесконечное количество).
        /// </summary>
        CommonReturningNotify = 4
    }
}
