using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
    /// <summary>
    /// Балун на странице комикса.
    /// </summary>
    public interface IComicsBalloon : IModel<IOriginComicsPage>
    {
        /// <summary>
        /// Зона, куда ткнув, покажется текст.
        /// </summary>
        Rect rect { get; }

        /// <summary>
        /// Текст балуна.
        /// </summary>
        string localizedText { get; }
    }
}
