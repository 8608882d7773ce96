using Zalrelor.Sherlock.Game.Model.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Facebook
{
    /// <summary>
    /// Информация о Facebook.
    /// </summary>
    public interface IFacebookInfo : IBindableModel
    {
        /// <summary>
        /// UID пользователя Facebook.
        /// </summary>
        [CanBeNull]
        string userUid { get; set; }
    }
}
