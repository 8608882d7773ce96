using Zalrelor.Sherlock.Game.Model.Community;

namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Параметры объединения игроков
    /// </summary>
    public interface ICommunityOptions
    {
        /// <summary>
        /// Url страницы поддержки.
        /// </summary>
        string supportUrl { get; }
        
        /// <summary>
        /// Url страницы приложения.
        /// </summary>
        string applicationUrl { get; }

        /// <summary>
        /// Список групп.
        /// </summary>
        ICommunity[] communities { get; }
    }
}
