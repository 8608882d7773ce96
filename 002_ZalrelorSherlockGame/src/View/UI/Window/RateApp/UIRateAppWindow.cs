/*
 * Runs a rate-the-app window with a row of stars, a feedback text and an OK button. Initialization
 * subscribes every star's click trigger. A click computes a rating from the star that was hit,
 * lights that many stars, picks the text, enables OK and raises rateEvent with the rating. With no
 * rating the stars are off, the default text shows and OK is disabled; this state is set on
 * initialize and again after every close.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.RateApp
{
  public class UIRateAppWindow : UIWindow<object>, IUIRateAppWindow
  {
    [SerializeField] private UIButtonField _okButtonDisplay;
    [SerializeField] private UITextMeshProField _textDisplay;
    [SerializeField] private UIRateAppStarArrayField _starDisplays;

    /// <summary>
    /// Raised with the computed rating on each star click, and cleared on dispose.
    /// </summary>
    public event Action<int> rateEvent;
    
    public IUIButton okButton => _okButtonDisplay?.value;
    
    public override SherlockWindow window => SherlockWindow.RateApp;

    public override string ToString()
    {
      return $"{nameof(UIRateAppWindow)}" + "{" + $"name={name}" + '}';
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();

      var starDisplays = _starDisplays?.values;
      if (starDisplays != null)
      {
        for (int i = 0, count = starDisplays.Length; i < count; ++i)
        {
          starDisplays[i]?.starClickTrigger?.AddTriggerCallback(this.OnStartClicked);
        }
      }

      // Calling UpdateState with no trigger puts the view at rating 0.
      UpdateState();
    }

    protected override void DidClose()
    {
      base.DidClose();
      
      // Resetting after close means the next opening starts with no stars lit.
      UpdateState();
    }

    /// <summary>
    /// Nothing is held per opening, since the reset happens in DidClose.
    /// </summary>
    protected override void DoClearOnClosed()
    {
    }

    protected override void DoManagedDispose()
    {
      // Triggers are unhooked before the star array is disposed, while the stars are still
      // reachable.
      RemoveStarTriggers();
      
      _okButtonDisplay?.Dispose();
      _okButtonDisplay = null;
      
      _textDisplay?.Dispose();
      _textDisplay = null;
      
      _starDisplays?.Dispose();
      _starDisplays = null;

      this.rateEvent = null;
    }

    private void RemoveStarTriggers()
    {
      var starDisplays = _starDisplays?.values;
      if (starDisplays != null)
      {
        for (int i = 0, count = starDisplays.Length; i < count; ++i)
        {
          starDisplays[i]?.starClickTrigger?.RemoveTriggerCallback(this.OnStartClicked);
        }
      }
    }
    
    private void OnStartClicked(ITrigger trigger)
    {
      var rateValue = UpdateState(trigger);

      this.rateEvent?.Invoke(rateValue);
    }

    /// <summary>
    /// The rating is the 1-based position of the star whose trigger matches. With no trigger, or
    /// one that matches no star, the rating stays 0.
    /// </summary>
    private int UpdateState(ITrigger starTrigger = null)
    {
      // Звезды
      int value = 0;
      var starDisplays = _starDisplays?.values;
      if (starDisplays != null)
      {
        const int count = 5;
        if (starTrigger != null)
        {
          for (int i = 0; i < count; ++i)
          {
            if (starDisplays[i]?.starClickTrigger == starTrigger)
              value = i + 1;
          }
        }

        // Stars up to the rating are lit, e.g. rating 3 lights stars 1 to 3 and hides stars 4 and
        // 5.
        for (int i = 0; i < count; ++i)
        {
          starDisplays[i]?.selectedStarDisplay?.SetActive(i + 1 <= value);
        }
      }

      // Текст
      var localizedString = Lang.windowRateAppText;
      // A rating equal to ApplicationSettings.MAX_RATE gets the excellent-feedback text. Any other
      // positive rating gets the general feedback text.
      if (value > 0)
        localizedString = value == ApplicationSettings.MAX_RATE ? Lang.windowRateAppExcellentFeedback : Lang.windowRateAppFeedback;
      _textDisplay?.value?.Apply(it => it.text = localizedString.ToString());

      // Кнопка "Ок"
      this.okButton?.Apply(it => it.interactable = value > 0);
      
      return value;
    }
  }
}
