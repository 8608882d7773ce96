using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Newspaper
{
    /// <summary>
    /// Газета.
    /// </summary>
    public interface INewspaper : IModel, IStringRepresentable
    {
        /// <summary>
        /// Уникальный идентификатор газеты.
        /// </summary>
        string uid { get; }
        
        /// <summary>
        /// Заголовок.
        /// </summary>
        string localizedTitle { get; }
        
        /// <summary>
        /// Статья.
        /// </summary>
        string localizedArticle { get; }
        
        /// <summary>
        /// Автор статьи.
        /// </summary>
        string localizedAuthorName { get; }

        /// <summary>
        /// Логотип газеты.
        /// </summary>
        [CanBeNull]
        IResource<ISprite> logoImageRes { get; set; }

        /// <summary>
        /// Ресурс изображения к статье.
        /// </summary>
        [CanBeNull]
        IResource<ISprite> articleImageRes { get; set; }
    }
}
