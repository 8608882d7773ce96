using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Location
{
    /// <summary>
    /// Информация об общей локации.
    /// </summary>
    public interface ILocationInfo : IModel, IStringRepresentable
    {
        /// <summary>
        /// Информация о локации.
        /// </summary>
        ILocation location { get; }

        /// <summary>
        /// Название.
        /// </summary>
        string locationCaption { get; }

        /// <summary>
        /// Локализованное время действия.
        /// </summary>
        string localizedTime { get; }
        
        /// <summary> 
        /// Уникальный идентификатор.
        /// </summary>
        string uid { get; }
    }
}
