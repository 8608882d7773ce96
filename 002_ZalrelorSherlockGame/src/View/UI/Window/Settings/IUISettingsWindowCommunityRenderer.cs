using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Community;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Отображение одного сообщества в настройках.
    /// </summary>
    public interface IUISettingsWindowCommunityRenderer : IDataRenderer<ICommunity, IOpenCommunityDataContext>
    {
    }
}
