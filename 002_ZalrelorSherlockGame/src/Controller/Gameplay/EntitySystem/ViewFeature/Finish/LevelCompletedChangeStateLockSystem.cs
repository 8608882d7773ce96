/*
 * Turns the UI-completion and field-view-active locks on state entities into game-state locks for
 * the intents those entities carry.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
  public class LevelCompletedChangeStateLockSystem
    : LockSystem<StateEntity>, ILevelCompletedChangeStateLockSystem
  {
    public LevelCompletedChangeStateLockSystem([NotNull] StateContext stateContext)
      : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
    { }

    protected override IGroup<StateEntity> GetGroup(IContext<StateEntity> context) =>
      context.GetGroup(StateMatcher.AnyOf(StateMatcher.UILevelCompletionLock, StateMatcher.FieldViewActiveLock));

    /// <summary>
    /// The two checks are independent, so an enabled entity that carries both intents gets both
    /// locked flags set to the same value. Disabled entities are left unchanged.
    /// </summary>
    protected override void SetLocked(StateEntity element, IComponent component, bool value)
    {
      if (element.isEnabled && element.isBonusActivationGameStateIntent)
      {
        element.isBonusActivationGameStateLocked = value;
      }
      if (element.isEnabled && element.isFinishedGameStateIntent)
      {
        element.isFinishedGameStateLocked = value;
      }
    }
  }
}
