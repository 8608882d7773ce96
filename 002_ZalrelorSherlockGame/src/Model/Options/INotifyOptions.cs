/*
 * Settings for the first and common returning notifications in PushNotificationType: update delays
 * in seconds, and time lists in hours or days.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Параметры оповещений.
    /// </summary>
    public interface INotifyOptions
    {
        int delaySecondsForUpdateFirstReturningNotifies { get; }
        int delaySecondsForUpdateCommonReturningNotifies { get; }
        
        /// <summary>
        /// Both time arrays are annotated as never null.
        /// </summary>
        [NotNull]
        int[] firstReturningNotifyTimeHours { get; }
        
        [NotNull]
        int[] commonReturningNotifyTimeDays { get; }
    }
}
