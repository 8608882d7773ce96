using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Model.Community
{
    /// <summary>
    /// A community entry. The icon may be null and can be assigned later.
    /// </summary>
    public interface ICommunity : IModel
    {
        /// <summary>
        /// Идентификатор сообщества.
        /// </summary>
        int communityId { get; }

        /// <summary>
        /// Название сообщества.
        /// </summary>
        string localizedTitle { get; }

        /// <summary>
        /// Описание сообщества.
        /// </summary>
        string localizedDesc { get; }

        /// <summary>
        /// URL сообщества.
        /// </summary>
        string url { get; }

        /// <summary>
        /// Иконка сообщества.
        /// </summary>
        [CanBeNull]
        IResource<Component.Manager.ISprite> iconRes { get; set; }
    }
}
