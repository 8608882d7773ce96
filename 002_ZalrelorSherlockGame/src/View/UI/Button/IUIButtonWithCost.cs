/*
 * Button that also carries a cost string and a price that may be null.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.Tutorial;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
  public interface IUIButtonWithCost : IUIButton
  {
    string cost { get; set; }

    [CanBeNull]
    IPrice price { get; set; }
  }
}
