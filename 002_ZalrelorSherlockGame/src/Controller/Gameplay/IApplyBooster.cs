namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Callbacks for a booster: activated, applied or cancelled.
    /// </summary>
    public interface IApplyBooster
    {
        /// <summary>
        /// Вызывается при активации бустера.
        /// </summary>
        void Activated();

        /// <summary>
        /// Вызывается для применения действия бустера.
        /// </summary>
        void ApplyBooster();

        /// <summary>
        /// Вызывается при отмене применения действия бустера.
        /// </summary>
        void CancelBooster();
    }
}
