using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Interaction
{
    /// <summary>
    /// Обработчик события в виде UI-элемента.
    /// </summary>
    public interface ITrigger
    {
        /// <summary>
        /// Добавляет коллбек на выполнение триггера.
        /// </summary>
        /// <param name="value">Коллбек.</param>
        void AddTriggerCallback([CanBeNull] TriggerDidExecuteCallback value);
        
        /// <summary>
        /// Удаляет коллбек на выполнение триггера.
        /// </summary>
        /// <param name="value">Коллбек.</param>
        void RemoveTriggerCallback([CanBeNull] TriggerDidExecuteCallback value);
    }

    /// <summary>
	/// Коллбек на выполнение триггера.
	/// </summary>
	/// <param name="trigger">Триггер.</param>
	public delegate void TriggerDidExecuteCallback([NotNull] ITrigger trigger);
}
