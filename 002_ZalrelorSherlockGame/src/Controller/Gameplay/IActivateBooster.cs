using Zalrelor.Sherlock.Game.Model.Booster;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Entry point for activating and cancelling boosters. ActivateBooster reports through its bool
    /// whether activation took place.
    /// </summary>
    public interface IActivateBooster
    {
        /// <summary>
        /// Активирует бустер.
        /// </summary>
        /// <param name="type">Тип бустера.</param>
        bool ActivateBooster(BoosterType type);

        /// <summary>
        /// Отменяет активированный бустер.
        /// </summary>
        void CancelBooster();
    }
}
