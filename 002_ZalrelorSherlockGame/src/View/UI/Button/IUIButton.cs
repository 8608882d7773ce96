/*
 * Button contract combining a UI component, a tutorial target and a trigger. It has a non-null
 * label, interactable and raycast flags, and add and remove calls for callbacks that take a bool.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.View.Tutorial;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
  public interface IUIButton : IUIComponent, ITutorialTargetObject, ITrigger
  {
    [NotNull]
    string label { get; set; }

    bool interactable { get; set; }
    bool blockRaycasts { get; set; }

    void AddInteractabilityChangeCallback([CanBeNull] System.Action<bool> value);
    void RemoveInteractabilityChangeCallback([CanBeNull] System.Action<bool> value);
  }
}
