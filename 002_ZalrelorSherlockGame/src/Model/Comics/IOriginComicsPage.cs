using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
    /// <summary>
    /// Оригинальная страница комикса.
    /// </summary>
    public interface IOriginComicsPage : IComicsPage
    {
        /// <summary>
        /// Балуны.
        /// </summary>
        [NotNull]
        IComicsBalloon[] balloons { get; }
    }
}
