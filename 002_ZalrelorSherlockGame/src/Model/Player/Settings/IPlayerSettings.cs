/*
 * Player settings model bound to its owning IPlayer; it holds only a notification on/off flag.
 */
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Player.Settings
{
    /// <summary>
    /// Настройки игрока.
    /// </summary>
    public interface IPlayerSettings : IBindableModel<IPlayer>
    {
        bool notifyEnabled { get; set; }
    }
}
