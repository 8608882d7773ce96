/*
 * Ordered UI toggle with an on state and add and remove calls for callbacks that receive the
 * toggle itself.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
  public interface IUIToggle : IOrderedUIComponent
  {
    bool isOn { get; set; }

    void AddValueChangedCallback([CanBeNull] Action<IUIToggle> value);
    void RemoveValueChangedCallback([CanBeNull] Action<IUIToggle> value);
  }
}
