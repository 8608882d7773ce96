/*
 * Shows a prize as a count label and an icon, refreshing both from the bound prize and releasing
 * its two serialized display fields on dispose.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
  public class InvestigationRewardRenderer : DataRenderer<IPrize>, IPrizeRenderer
  {
    [SerializeField] private UITextMeshProField _countDisplay;
    [SerializeField] private UIImageField _iconDisplay;

    /// <summary>
    /// With a prize bound, the count text becomes its count, e.g. 3 gives "3". With no prize, the
    /// count label keeps its last text while the icon resource is set to null.
    /// </summary>
    protected override void OnDataChanged(string propertyName = null)
    {
      if (_data != null)
      {
        if (_countDisplay?.value != null)
          _countDisplay.value.text = _data.count.ToString();
      }
      
      if (_iconDisplay?.value != null)
        _iconDisplay.value.resource = _data?.iconRes;
    }

    public override string ToString()
    {
      return $"{nameof(InvestigationRewardRenderer)}" + "{" + $"name={name}" + '}';
    }

    /// <summary>
    /// The fields are nulled after disposal, so later data changes skip both displays through the
    /// null-conditional checks.
    /// </summary>
    protected override void DoManagedDispose()
    {
      _countDisplay?.Dispose();
      _countDisplay = null;

      _iconDisplay?.Dispose();
      _iconDisplay = null;
    }
  }
}
