namespace Zalrelor.Sherlock.Game.View.UI.Interaction
{
    /// <summary>  
    /// Объект, выполняющий действия при вызове триггера.
    /// </summary>
    public interface ITriggerable
    {
        /// <summary>
        /// Выполнить действие.
        /// </summary>
        void Invoke();
    }
}
