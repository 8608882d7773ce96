/*
 * Shows a prize's count in a text label and holds a prize icon display. Both displays can be read
 * as interfaces and assigned once from code. Only the count is refreshed from the bound prize.
 * Both fields are released on dispose.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
  public class PrizeRenderer : DataRenderer<IPrize>, IPrizeRenderer
  {
    [SerializeField] private UITextMeshProField _countDisplay;
    [SerializeField] private UIImageField _prizeIconDisplay;

    public IUITextMeshPro countDisplay
    {
      get
      {
        return _countDisplay?.value;
      }
      // The setter only works while no field wrapper exists: it creates one and stores the
      // display. Any later assignment throws InvalidOperationException, so each display can be set
      // at most once.
      set
      {
        if (_countDisplay == null)
          _countDisplay = new UITextMeshProField();
        else
          throw new System.InvalidOperationException("Text display already set");
        
        _countDisplay.value = value;
      }
    }

    public IUIImage prizeIconDisplay
    {
      get
      {
        return _prizeIconDisplay?.value;
      }
      // Follows the same one-time rule as countDisplay.
      set
      {
        if (_prizeIconDisplay == null)
          _prizeIconDisplay = new UIImageField();
        else
          throw new System.InvalidOperationException("Text display already set");
        
        _prizeIconDisplay.value = value;
      }
    }
    
    /// <summary>
    /// Leaves the label untouched when no prize is bound. Otherwise it writes the count, e.g. 12
    /// shows "12".
    /// </summary>
    protected override void OnDataChanged(string propertyName = null)
    {
      if (_data != null)
      {
        if (_countDisplay?.value != null)
          _countDisplay.value.text = _data.count.ToString();
      }
    }
    
    public override string ToString()
    {
      return $"{nameof(PrizeRenderer)}" + "{" + $"name={name}" + '}';
    }

    /// <summary>
    /// Nulling the fields makes both getters return null afterwards.
    /// </summary>
    protected override void DoManagedDispose()
    {
      _countDisplay?.Dispose();
      _countDisplay = null;

      _prizeIconDisplay?.Dispose();
      _prizeIconDisplay = null;
    }
  }
}
