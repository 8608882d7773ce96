/*
 * Renders one community entry in the settings window as an icon, a label and an action button.
 * When the button is pressed, it asks the renderer's context to open that community. The button
 * callback is added in Start and removed on dispose. The three displays can also be assigned once
 * from code through their properties.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
  public class UISettingsWindowCommunityRenderer :
    DataRenderer<ICommunity, IOpenCommunityDataContext>, IUISettingsWindowCommunityRenderer
  {
    [SerializeField] private UIImageField  _iconDisplay;
    [SerializeField] private UITextMeshProField    _labelDisplay;
    [SerializeField] private UIButtonField _actionButton;

    public IUIImage iconDisplay
    {
      get
      {
        return _iconDisplay?.value;
      }
      // Each setter creates its field wrapper only when none exists. Assigning a display when the
      // field is already present throws InvalidOperationException.
      set
      {
        if (_iconDisplay == null)
          _iconDisplay = new UIImageField();
        else
          throw new System.InvalidOperationException("Icon display already set");
        
        _iconDisplay.value = value;
      }
    }

    public IUITextMeshPro labelDisplay
    {
      get
      {
        return _labelDisplay?.value;
      }
      set
      {
        if (_labelDisplay == null)
          _labelDisplay = new UITextMeshProField();
        else
          throw new System.InvalidOperationException("Icon display already set");
        
        _labelDisplay.value = value;
      }
    }

    public IUIButton actionButton
    {
      get
      {
        return _actionButton?.value;
      }
      set
      {
        if (_actionButton == null)
          _actionButton = new UIButtonField();
        else
          throw new System.InvalidOperationException("Icon display already set");
        
        _actionButton.value = value;
      }
    }

    /// <summary>
    /// Always yields "UISettingsWindowCommunityRenderer{}", with no instance data.
    /// </summary>
    public override string ToString()
    {
      return $"{nameof(UISettingsWindowCommunityRenderer)}" + "{}";
    }

    /// <summary>
    /// The button callback is removed through actionButton before its field is disposed and nulled,
    /// because afterwards the button is no longer reachable.
    /// </summary>
    protected override void DoManagedDispose()
    {
      base.DoManagedDispose();
      
      _iconDisplay?.Dispose();
      _iconDisplay = null;
      
      _labelDisplay?.Dispose();
      _labelDisplay = null;
      
      actionButton?.RemoveTriggerCallback(this.OnActionButtonClicked);
      _actionButton?.Dispose();
      _actionButton = null;
    }

    /// <summary>
    /// A null community clears both the icon resource and the label text.
    /// </summary>
    protected override void OnDataChanged(string propertyName = null)
    {
      if (this.iconDisplay != null)
        this.iconDisplay.resource = _data?.iconRes;

      if (this.labelDisplay != null)
        this.labelDisplay.text = _data?.localizedDesc;
    }

    /// <summary>
    /// Runs on Unity's Start, so the button is hooked once serialized fields are in place.
    /// </summary>
    private void Start()
    {
      actionButton?.AddTriggerCallback(this.OnActionButtonClicked);
    }

    /// <summary>
    /// Passes the bound community to the context. Nothing happens when no context is set.
    /// </summary>
    private void OnActionButtonClicked(ITrigger trigger)
    {
      context?.OpenCommunity(_data);
    }
  }
}
