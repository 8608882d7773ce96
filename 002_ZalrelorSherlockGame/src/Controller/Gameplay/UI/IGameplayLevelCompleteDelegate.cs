using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
    /// <summary>
    /// Делегат для действий с игровым полем по завершении уровня.
    /// </summary>
    public interface IGameplayLevelCompleteDelegate
    {
        /// <summary>
        /// Called by the level-complete flow to hand control back to the playing field.
        /// </summary>
        void ActivateBonuses();

        void ReadyToFinishGame();

        void HideFieldView();
    }
}
