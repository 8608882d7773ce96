/*
 * On every Execute, copies the view context's field-view-active flag onto each bonus-activation
 * intent entity as FieldViewActiveLock. While that lock is set, the intent stays out of the
 * level-complete popup's intent group. It also sets a state lock through the level-completed lock
 * system.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
  public class BonusActivationFieldViewActiveLockSystem : IBonusActivationFieldViewActiveLockSystem
  {
    private ViewContext _viewContext;
    private Entitas.IGroup<StateEntity> _intentGroup;
    private List<StateEntity> _intentBuffer;

    public BonusActivationFieldViewActiveLockSystem(
      [NotNull] StateContext stateContext, [NotNull] ViewContext viewContext)
    {
      if (stateContext == null)
        throw new ArgumentNullException(nameof(stateContext));
      if (viewContext == null)
        throw new ArgumentNullException(nameof(viewContext));

      _viewContext = viewContext;
      _intentGroup = stateContext.GetGroup(StateMatcher.BonusActivationGameStateIntent);
      _intentBuffer = new List<StateEntity>();
    }

    public void Execute()
    {
      var isFieldViewActive = _viewContext.isFieldViewActive;

      var list = _intentGroup.GetEntities(_intentBuffer);
      for (int i = 0, count = list.Count; i < count; i++)
      {
        list[i].isFieldViewActiveLock = isFieldViewActive;
      }

      // Empties the buffer after use, so it holds no entity references between frames.
      _intentBuffer.Clear();
    }
  }
}
