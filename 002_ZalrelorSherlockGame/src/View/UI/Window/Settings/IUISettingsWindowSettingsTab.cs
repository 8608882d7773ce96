/*
 * Settings tab contract exposing plain buttons, toggle buttons and text displays; Setup binds
 * options, local and player settings, Facebook info and a version string.
 */
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Text;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    /// <summary>
    /// Интерфейс закладки с настройками.
    /// </summary>
    public interface IUISettingsWindowSettingsTab
    {
        IUIButton supportButtonDisplay { get; }
        IUIButton markButtonDisplay { get; }
        /// <summary>
        /// The four members from here are IUIToggleButton, unlike the two plain IUIButton members
        /// above.
        /// </summary>
        IUIToggleButton fbButtonDisplay { get; }
        IUIToggleButton notifyButtonDisplay { get; }
        IUIToggleButton musicButtonDisplay { get; }
        IUIToggleButton soundButtonDisplay { get; }
        IUIText fbMotivationTextDisplay { get; }
        /// <summary>
        /// Text element for the version string passed to Setup.
        /// </summary>
        IUIText versionDisplay { get; }

        void Setup([NotNull] IOptions options, [NotNull] ILocalSettings localSettings, [NotNull] IPlayerSettings playerSettings,
            [NotNull] IFacebookInfo facebookInfo, [NotNull] string version);

        /// <summary>
        /// A parameterless clearing call, separate from Setup.
        /// </summary>
        void ClearOnClosed();
    }
}
