/*
 * Represents one star of the rate window: a MonoBehaviour exposing the star's click trigger and
 * its selected-star image, each null when its serialized field is unassigned. It also provides an
 * array field that collects the stars for the window.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.RateApp
{
  public class UIRateAppStar : MonoBehaviour, IUIRateAppStar
  {
    [SerializeField]
    private UIImageField _selectedStarDisplay;
    
    [SerializeField]
    private ClickableAreaField _starClickTrigger;


    public ITrigger starClickTrigger => _starClickTrigger?.value;
    public IDisplayBehaviour selectedStarDisplay => _selectedStarDisplay?.value;
  }

  [System.Serializable]
  public class UIRateAppStarArrayField : SerializableArrayField<UIRateAppStar, IUIRateAppStar>
  {
  }
}
