/*
 * Binds a settings panel's music and sound toggles to a local settings model. It also exposes the
 * panel's buttons, collider, raycast-intercepting area and animation parts through interfaces.
 * Setup copies the model's current music and sound flags into the toggles and subscribes to the
 * model's PropertyChanged, so later changes flow back into the toggles. DoManagedDispose releases
 * each serialized field and drops that subscription. The animation parts sit in a separate
 * serializable holder that disposes its own fields.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Settings {
  public class UISettingsPanel : UIComponent, IUISettingsPanel {
    [SerializeField]
    private UIToggleButtonField _musicButton;

    [SerializeField]
    private UIToggleButtonField _soundButton;

    [SerializeField]
    private UIButtonField _sendReportButton;

    [SerializeField]
    private UIButtonField _exitButton;

    [SerializeField]
    private BoxCollider2D _collider;
    
    [SerializeField]
    private UIRaycastInterceptingAreaField _raycastInterceptingArea;

    [SerializeField]
    private UISettingsPanelAnimationComponents _animationComponents;

    /// <summary>
    /// Set by Setup and cleared by DoManagedDispose. While it is set and attached,
    /// OnLocalSettingsChanged is subscribed to its PropertyChanged.
    /// </summary>
    private Model.Settings.ILocalSettings _localSettings;

    /// <summary>
    /// Each of these accessors returns null when its serialized field is unset, so callers must
    /// handle null.
    /// </summary>
    public IUIRaycastInterceptingArea raycastInterceptingArea => _raycastInterceptingArea?.value;

    IUISettingsPanelAnimationComponents IUISettingsPanel.animationComponents => _animationComponents;

    public Collider2D GetCollider() {
      return _collider;
    }

    /// <summary>
    /// With no collider assigned, the getter reports a zero size and the setter is silently
    /// ignored. colliderOffset below follows the same rule.
    /// </summary>
    public Vector2 colliderSize {
      get => _collider != null
          ? _collider.size
          : Vector2.zero;
      set {
        if (_collider != null) {
          _collider.size = value;
        }
      }
    }

    public Vector2 colliderOffset {
      get => _collider != null
          ? _collider.offset
          : Vector2.zero;
      set {
        if (_collider != null) {
          _collider.offset = value;
        }
      }
    }

    /// <summary>
    /// Like raycastInterceptingArea, each button accessor yields null when its field is missing.
    /// </summary>
    public Button.IUIButton musicButton => _musicButton?.value;

    public Button.IUIButton soundButton => _soundButton?.value;

    public Zalrelor.Sherlock.Game.View.UI.Button.IUIButton sendReportButton => _sendReportButton?.value;

    public Zalrelor.Sherlock.Game.View.UI.Button.IUIButton exitButton => _exitButton?.value;

    public override string ToString() {
      return "UISettingsPanel{}";
    }

    /// <summary>
    /// Unsubscribing before subscribing means that calling Setup again, even with the same settings
    /// object, leaves exactly one handler attached. A null argument only detaches the handler: the
    /// toggles are left as they are and the previous reference stays stored.
    /// </summary>
    public void Setup(Model.Settings.ILocalSettings localSettings) {
      // Сначала отписываемся
      if (_localSettings != null) {
        _localSettings.PropertyChanged -= OnLocalSettingsChanged;
      }

      if (localSettings != null) {
        _localSettings = localSettings;

        // Заполняем интерфейс
        if (_musicButton != null && _musicButton.value != null) {
          _musicButton.value.isOn = _localSettings.isMusicEnabled;
        }

        if (_soundButton != null && _soundButton.value != null) {
          _soundButton.value.isOn = _localSettings.isSoundEnabled;
        }

        // The subscription comes after the initial fill, so the handler only sees later changes.
        _localSettings.PropertyChanged += OnLocalSettingsChanged;
      }
    }

    /// <summary>
    /// Disposes and nulls each serialized wrapper, then detaches from the settings so the model no
    /// longer calls into this disposed panel.
    /// </summary>
    protected override void DoManagedDispose() {
      _musicButton?.Dispose();
      _musicButton = null;
      _soundButton?.Dispose();
      _soundButton = null;
      _sendReportButton?.Dispose();
      _sendReportButton = null;
      _exitButton?.Dispose();
      _exitButton = null;
      
      _raycastInterceptingArea?.Dispose();
      _raycastInterceptingArea = null;

      _animationComponents?.Dispose();
      _animationComponents = null;

      if (_localSettings != null) {
        _localSettings.PropertyChanged -= OnLocalSettingsChanged;
        _localSettings = null;
      }
    }

    /// <summary>
    /// A toggle is refreshed only when e.Has matches the nameof of its property. The new value is
    /// reread from the stored settings, not taken from the event.
    /// </summary>
    private void OnLocalSettingsChanged(object sender, PropertyChangedEventArgs e) {
      // Обновляем только управляющие элементы, которые вызывают изменения (но не все). В случае с
      // вызовом изменения из UI не будет лишних вызовов. Будет лишний вызов в случае изменения
      // свойств настроек из другого источника, но это допустимо, т.к. не часто меняется.
      if (this._musicButton != null && this._musicButton.value != null &&
          e.Has(nameof(Model.Settings.ILocalSettings.isMusicEnabled))) {
        this._musicButton.value.isOn = _localSettings.isMusicEnabled;
      }

      if (this._soundButton != null && this._soundButton.value != null &&
          e.Has(nameof(Model.Settings.ILocalSettings.isSoundEnabled))) {
        this._soundButton.value.isOn = _localSettings.isSoundEnabled;
      }
    }
  }

  /// <summary>
  /// Serializable wrapper whose value is a UISettingsPanel seen as IUISettingsPanel.
  /// </summary>
  [Serializable]
  public class UISettingsPanelField : SerializableField<UISettingsPanel, IUISettingsPanel> {}

  [Serializable]
  public class UISettingsPanelAnimationComponents : IUISettingsPanelAnimationComponents {
    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UITransformComponentField _panelTransform;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UITransformComponentField _backgroundTransform;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UISpineAnimatedField _soundButtonAnimation;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UISpineAnimatedField _musicButtonAnimation;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UISpineAnimatedField _reportButtonAnimation;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UISpineAnimatedField _exitButtonAnimation;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UISpineAnimatedField _settingsButtonAnimated;

    /// <summary>
    /// These getters dereference their fields without a null check, so they are only usable before
    /// Dispose, which nulls every field.
    /// </summary>
    public ITransformComponent panel => _panelTransform.value;

    public ITransformComponent background => _backgroundTransform.value;

    public IUIAnimated soundButtonAnimated => _soundButtonAnimation.value;

    public IUIAnimated musicButtonAnimated => _musicButtonAnimation.value;

    public IUIAnimated reportButtonAnimated => _reportButtonAnimation.value;

    public IUIAnimated exitButtonAnimated => _exitButtonAnimation.value;

    public IUIAnimated settingsButtonAnimated => _settingsButtonAnimated.value;

    /// <summary>
    /// The null-conditional calls let Dispose run over fields that were never assigned.
    /// </summary>
    public void Dispose() {
      _panelTransform?.Dispose();
      _panelTransform = null;
      _backgroundTransform?.Dispose();
      _backgroundTransform = null;
      _soundButtonAnimation?.Dispose();
      _soundButtonAnimation = null;
      _musicButtonAnimation?.Dispose();
      _musicButtonAnimation = null;
      _reportButtonAnimation?.Dispose();
      _reportButtonAnimation = null;
      _exitButtonAnimation?.Dispose();
      _exitButtonAnimation = null;
      _settingsButtonAnimated?.Dispose();
      _settingsButtonAnimated = null;
    }
  }
}
