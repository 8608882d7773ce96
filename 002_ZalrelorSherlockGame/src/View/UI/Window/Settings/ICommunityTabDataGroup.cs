using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Сообщества на вкладке настроек.
    /// </summary>
    public interface ICommunityTabDataGroup : IDataGroup<ICommunity, IOpenCommunityDataContext>
    {
    }
}
