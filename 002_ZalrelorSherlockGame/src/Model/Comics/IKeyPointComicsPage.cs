using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
    /// <summary>
    /// Страница ключевых точек.
    /// </summary>
    public interface IKeyPointComicsPage : IComicsPage
    {
        /// <summary>
        /// Номер ключевой точки.
        /// </summary>
        ushort num { get; }

        /// <summary>
        /// Описание.
        /// </summary>
        string localizedDesc { get; }

        /// <summary>
        /// Зависимости.
        /// </summary>
        [NotNull]
        ushort[] dependencies { get; }
    }
}
