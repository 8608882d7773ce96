using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Location
{
    /// <summary>
    /// Локация.
    /// </summary>
    public interface ILocation : IModel, IStringRepresentable
    {
        /// <summary>
        /// Уникальный идентификатор локации
        /// </summary>
        [NotNull]
        string uid { get; }

        /// <summary>
        /// Сцены в составе игры.
        /// </summary>
        [NotNull]
        string[] scenes { get; }
    }
}
