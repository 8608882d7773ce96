/*
 * Game-context marker component with no fields, meaningful by presence alone.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
  [GameAttribute]
  public class ActivationLockedComponent : IComponent
  {
    public override string ToString()
    {
      return "ActivationLocked";
    }
  }
}
