using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Game.Model.ReturningNotification;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Model.Chapter
{
    /// <summary>
    /// A chapter model. The characters and locations arrays are never null but may be empty.
    /// </summary>
    public interface IChapter : IModel
    {
        /// <summary>
        /// Номер сезона.
        /// </summary>
        ushort season { get; }

        /// <summary>
        /// Номер главы.
        /// </summary>
        ushort num { get; }

        /// <summary>
        /// Название главы.
        /// </summary>
        string localizedTitle { get; }

        /// <summary>
        /// Персонажи, которые отображаются в интро главы.
        /// </summary>
        [NotNull]
        ICharacter[] characters { get; }

        /// <summary>
        /// Локации, внутри которых открываются расследования.
        /// </summary>
        [NotNull]
        ILocation[] locations { get; }

        /// <summary>
        /// Обложка.
        /// </summary>
        IResource<Component.Manager.ISprite> coverRes { get; set; }

        /// <summary>
        /// Газета.
        /// </summary>
        [CanBeNull]
        INewspaper newspaper { get; }

        /// <summary>
        /// Комикс с ключевыми точками главы.
        /// </summary>
        IComics keyPointsComics { get; }

        /// <summary>
        /// Возвращающие ремарки.
        /// </summary>
        [CanBeNull]
        ReturningNotificationsKeyPoint[] notifications { get; }
    }
}
