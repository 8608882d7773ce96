/*
 * Shows the settings tab: support and rate buttons, toggles for Facebook, notifications, music and
 * sound, a Facebook motivation text and a version label. Setup seeds the toggles and label from
 * its arguments. It then subscribes to change notifications from the player settings and the
 * Facebook info, so the notification toggle and the Facebook state follow them. ClearOnClosed
 * undoes those subscriptions, and disposal releases the serialized display fields.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Control;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
  public class UISettingsWindowSettingsTab : UIComponent, IUISettingsWindowSettingsTab
  {
    [SerializeField] private UIButtonField _supportButtonDisplay;
    [SerializeField] private UIButtonField _markButtonDisplay;
    [SerializeField] private UIToggleButtonField _fbButtonDisplay;
    [SerializeField] private UIToggleButtonField _notifyButtonDisplay;
    [SerializeField] private UIToggleButtonField _musicButtonDisplay;
    [SerializeField] private UIToggleButtonField _soundButtonDisplay;
    [SerializeField] private UITextMeshProField _fbMotivationTextDisplay;
    [SerializeField] private UITextMeshProField _versionDisplay;
    
    /// <summary>
    /// Held between Setup and ClearOnClosed, so the change handlers can read current values and
    /// ClearOnClosed can unsubscribe.
    /// </summary>
    private IPlayerSettings _playerSettings;
    private IFacebookInfo _facebookInfo;
    
    public IUIButton supportButtonDisplay => _supportButtonDisplay?.value;
    public IUIButton markButtonDisplay => _markButtonDisplay?.value;
    public IUIToggleButton fbButtonDisplay => _fbButtonDisplay?.value;
    public IUIToggleButton notifyButtonDisplay => _notifyButtonDisplay?.value;
    public IUIToggleButton musicButtonDisplay => _musicButtonDisplay?.value;
    public IUIToggleButton soundButtonDisplay => _soundButtonDisplay?.value;
    public IUIText fbMotivationTextDisplay => _fbMotivationTextDisplay?.value;
    public IUIText versionDisplay => _versionDisplay?.value;
    
    /// <summary>
    /// Every argument is checked for null before any display is touched, so a call that throws
    /// leaves the tab unchanged.
    /// </summary>
    public void Setup(IOptions options,
      ILocalSettings localSettings, IPlayerSettings playerSettings,
      IFacebookInfo facebookInfo,
      string version)
    {
      if (options == null)
        throw new ArgumentNullException(nameof(options));
      
      if (localSettings == null)
        throw new ArgumentNullException(nameof(localSettings));

      if (playerSettings == null)
        throw new ArgumentNullException(nameof(playerSettings));
      
      if (facebookInfo == null)
        throw new ArgumentNullException(nameof(facebookInfo));
      
      if (version == null)
        throw new ArgumentNullException(nameof(version));

      // Sound and music are read once here. This tab does not subscribe to localSettings, so later
      // changes to it are not reflected.
      if (this.soundButtonDisplay != null)
        this.soundButtonDisplay.isOn = localSettings.isSoundEnabled;
      
      if (this.musicButtonDisplay != null)
        this.musicButtonDisplay.isOn = localSettings.isMusicEnabled;
      
      if (this.notifyButtonDisplay != null)
        this.notifyButtonDisplay.isOn = playerSettings.notifyEnabled;

      // Subscriptions made here stay attached to these objects until ClearOnClosed removes them.
      _playerSettings = playerSettings;
      _playerSettings.PropertyChanged += OnPlayerSettingsChanged;
      
      
      _facebookInfo = facebookInfo;
      _facebookInfo.PropertyChanged += OnFacebookInfoChanged;
      
      // The version string is inserted into the localized version label by Format.
      this.versionDisplay?.Apply(it => it.text = Lang.versionLabel.Format(version));
      
      // Sets the Facebook toggle and text right away rather than waiting for a change event.
      UpdateFbState();
    }

    /// <summary>
    /// Each reference is unsubscribed and nulled only if set, so calling this twice or before Setup
    /// does nothing extra.
    /// </summary>
    public void ClearOnClosed()
    {
      if (_playerSettings != null)
      {
        _playerSettings.PropertyChanged -= OnPlayerSettingsChanged;
        _playerSettings = null;
      }

      if (_facebookInfo != null)
      {
        _facebookInfo.PropertyChanged -= OnFacebookInfoChanged;
        _facebookInfo = null;
      }
    }

    /// <summary>
    /// Only the display fields are released here; subscriptions are removed by ClearOnClosed.
    /// </summary>
    protected override void DoManagedDispose()
    {
      _supportButtonDisplay?.Dispose();
      _supportButtonDisplay = null;
      
      _markButtonDisplay?.Dispose();
      _markButtonDisplay = null;
      
      _fbButtonDisplay?.Dispose();
      _fbButtonDisplay = null;
      
      _notifyButtonDisplay?.Dispose();
      _notifyButtonDisplay = null;
      
      _musicButtonDisplay?.Dispose();
      _musicButtonDisplay = null;
      
      _soundButtonDisplay?.Dispose();
      _soundButtonDisplay = null;
      
      _fbMotivationTextDisplay?.Dispose();
      _fbMotivationTextDisplay = null;
      
      _versionDisplay?.Dispose();
      _versionDisplay = null;
    }

    /// <summary>
    /// Only notifyEnabled changes are handled and other properties are ignored. Nothing happens
    /// once ClearOnClosed has nulled the reference.
    /// </summary>
    private void OnPlayerSettingsChanged(object sender, PropertyChangedEventArgs e)
    {
      if (_playerSettings != null)
      {
        if (e.PropertyName == nameof(IPlayerSettings.notifyEnabled))
        {
          this.notifyButtonDisplay.isOn = _playerSettings.notifyEnabled;
        }
      }
    }

    /// <summary>
    /// Reacts only when the change includes userUid. nameof yields the member name "userUid", which
    /// is passed to e.Has.
    /// </summary>
    private void OnFacebookInfoChanged(object sender, PropertyChangedEventArgs e)
    {
      if (_facebookInfo != null)
      {
        if (e.Has(nameof(_facebookInfo.userUid)))
        {
          this.UpdateFbState();
        }
      }
    }

    /// <summary>
    /// Does nothing when no Facebook info is held. The player counts as connected when userUid is
    /// non-null: the toggle turns on and the connected motivation text shows. Otherwise the toggle
    /// is off and the other motivation text shows.
    /// </summary>
    private void UpdateFbState()
    {
      if (_facebookInfo != null)
      {
        bool isAuthorized = _facebookInfo.userUid != null;

        this.fbButtonDisplay?.Apply(it => it.isOn = isAuthorized);
        this.fbMotivationTextDisplay?.Apply(it => it.text = (isAuthorized ? Lang.settingsWindowFacebookConnectedMotivation : Lang.settingsWindowFacebookMotivation).ToString());
      }
    }
  }

  [Serializable]
  public class UISettingsWindowSettingsTabField : SerializableField<UISettingsWindowSettingsTab, IUISettingsWindowSettingsTab>
  {
  }
}
