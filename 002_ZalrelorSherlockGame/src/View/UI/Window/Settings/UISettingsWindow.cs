using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Settings window: the settings tab (sound, music, notifications, Facebook, rating, support,
    /// version) and the community tab (the community links).
    /// </summary>
    public class UISettingsWindow : UIWindow<object>, IUISettingsWindow
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UISettingsWindowSettingsTabField _settingsTab;

        [SerializeField, DisposeMode(DisposeModeType.Required)]
        private UISettingsWindowCommunityTabField _communityTab;

        public override SherlockWindow window => SherlockWindow.Settings;

        public IUISettingsWindowSettingsTab settingsTabDisplay => _settingsTab?.value;

        public IDataRendererFactory<ICommunity> dataRendererFactory { get; set; }

        public IOpenCommunityDataContext openCommunityContext
        {
            set
            {
                var communityTab = _communityTab?.value;
                if (communityTab != null)
                    communityTab.openCommunityContext = value;
            }
        }

        /// <summary>
        /// Fills both tabs; the renderer factory must be set before.
        /// </summary>
        public void Setup(IOptions options, ILocalSettings localSettings, IPlayerSettings playerSettings,
            IFacebookInfo facebookInfo, string version)
        {
            _settingsTab?.value?.Setup(options, localSettings, playerSettings, facebookInfo, version);
            _communityTab?.value?.Setup(options, dataRendererFactory);
        }

        public override string ToString() => $"{nameof(UISettingsWindow)}{{name={name}}}";

        /// <summary>
        /// The settings tab drops its subscriptions, so the next Setup starts clean.
        /// </summary>
        protected override void DoClearOnClosed()
        {
            _settingsTab?.value?.ClearOnClosed();
        }

        protected override void DoManagedDispose()
        {
            _settingsTab?.Dispose();
            _settingsTab = null;

            _communityTab?.Dispose();
            _communityTab = null;

            dataRendererFactory = null;
        }
    }
}
