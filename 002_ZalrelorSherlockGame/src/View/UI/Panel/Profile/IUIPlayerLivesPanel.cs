using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.View.UI.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Profile
{
    /// <summary>
    /// Панель с видом жизней игрока
    /// </summary>
    public interface IUIPlayerLivesPanel : IUIGroupComponent
    {
        /// <summary>
        /// Данные с информацией о жизнях игрока
        /// </summary>
        [CanBeNull]
        IPlayerLives source { get; set; }

        /// <summary>
        /// Панель, отображающая кол-во жизней
        /// </summary>
        [CanBeNull]
        IPropertyIconPanel valueDisplay { get; set; }
    }
}
