/*
 * Settings window contract: callers assign a community renderer factory and an open-community
 * context, then Setup passes options, local and player settings, Facebook info and a version
 * string. These five arguments match IUISettingsWindowSettingsTab.Setup, and the exposed settings
 * tab is of that type.
 */
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Интерфейс окна настроек.
    /// </summary>
    public interface IUISettingsWindow : IUIWindow<object>
    {
        /// <summary>
        /// Закладка с настройками.
        /// </summary>
        IUISettingsWindowSettingsTab settingsTabDisplay { get; }

        /// <summary>
        /// Readable and writable, unlike openCommunityContext.
        /// </summary>
        IDataRendererFactory<ICommunity> dataRendererFactory { get; set; }

        IOpenCommunityDataContext openCommunityContext { set; }

        void Setup([NotNull] IOptions options, [NotNull] ILocalSettings localSettings, [NotNull] IPlayerSettings playerSettings,
            [NotNull] IFacebookInfo facebookInfo, [NotNull] string version);
    }
}
