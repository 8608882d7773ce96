using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Параметры уровня до создания игры.
    /// </summary>
    /// <remarks>
    /// Используется для настройки игры перед ее непосредственным созданием
    /// контроллером.
    /// </remarks>
    public interface IPreGameParams : IModel, IStringRepresentable
    {
        /// <summary>
        /// Стадия.
        /// </summary>
        StartGameState state { get; }
    }
}
