/*
 * Community tab of the settings window: it receives an open-community context, and Setup takes the
 * options and a community renderer factory.
 */
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Интерфейс закладки с сообществами.
    /// </summary>
    public interface IUISettingsWindowCommunityTab
    {
        IOpenCommunityDataContext openCommunityContext { set; }

        /// <summary>
        /// The renderer factory comes in as an argument here, not as a property.
        /// </summary>
        void Setup([NotNull] IOptions options, [NotNull] IDataRendererFactory<ICommunity> rendererFactory);
    }
}
