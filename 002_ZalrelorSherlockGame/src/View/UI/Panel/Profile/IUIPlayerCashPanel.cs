using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.View.UI.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Profile
{
    /// <summary>
    /// Панель с видом денег игрока
    /// </summary>
    public interface IUIPlayerCashPanel : IUIGroupComponent
    {
        /// <summary>
        /// Игрок
        /// </summary>
        [CanBeNull]
        IPlayer source { get; set; }

        /// <summary>
        /// Панель, отображающая кол-во денег
        /// </summary>
        [CanBeNull]
        IPropertyIconPanel valueDisplay { get; }
    }
}
