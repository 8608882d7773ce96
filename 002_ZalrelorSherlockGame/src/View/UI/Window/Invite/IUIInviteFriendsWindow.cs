using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Invite
{
    /// <summary>
    /// Интерфейс окна приглашения друзей.
    /// </summary>
    public interface IUIInviteFriendsWindow : IUIWindow
    {
        /// <summary>
        /// subtitle must not be null.
        /// </summary>
        void Setup([NotNull] string subtitle);
    }
}
