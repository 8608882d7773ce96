namespace Zalrelor.Sherlock.Game.Model.Investigation
{
    /// <summary>
    /// Тип действия по заданию.
    /// </summary>
    public enum MissionActionType : byte
    {
        /// <summary>
        /// Простое действие (переход к диалогу, производство компонента)
        /// </summary>
        Simple = 1,
        
        /// <summary>
        /// Действие с таймером.
        /// </summary>
        WithTimer = 2,

        /// <summary>
        /// Результат выполнения задачи.
        /// </summary>
        NextChapter = 3,
    }
}
