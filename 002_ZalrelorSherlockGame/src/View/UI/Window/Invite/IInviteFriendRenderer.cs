using Zalrelor.Sherlock.Game.Model;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Invite
{
    /// <summary>
    /// Отображение одного друга в окне приглашения.
    /// </summary>
    public interface IInviteFriendRenderer : IDataRenderer<IModel>
    {
    }
}
