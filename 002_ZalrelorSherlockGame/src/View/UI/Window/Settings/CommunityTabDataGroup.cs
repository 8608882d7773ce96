using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Data group that lists the communities of the settings tab, with an open-community data
    /// context.
    /// </summary>
    public class CommunityTabDataGroup :
        DataGroup<ICommunity, IOpenCommunityDataContext>,
        ICommunityTabDataGroup
    {
    }
}
