using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
    /// <summary>
    /// A comic for one chapter of one season. The pages array is never null.
    /// </summary>
    public interface IComics: IModel
    {
        /// <summary>
        /// Номер сезона.
        /// </summary>
        ushort season { get; }

        /// <summary>
        /// Глава в рамках сезона.
        /// </summary>
        ushort chapter { get; }

        /// <summary>
        /// Страницы.
        /// </summary>
        IComicsPage[] pages { [NotNull] get; }
    }
}
