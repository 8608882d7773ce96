/*
 * Switches the field view off as soon as a view entity gains HideFieldView, which the
 * level-complete popup system creates in HideFieldView.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
  public class HideFieldViewSystem : Entitas.ReactiveSystem<ViewEntity>, IHideFieldViewSystem
  {
    private IFieldView _fieldView;

    public HideFieldViewSystem(
      [NotNull] IFieldView fieldView,
      [NotNull] ViewContext viewContext)
      : base(viewContext ?? throw new ArgumentNullException(nameof(viewContext)))
    {
      if (fieldView == null)
        throw new ArgumentNullException(nameof(fieldView));

      _fieldView = fieldView;
    }

    protected override Entitas.ICollector<ViewEntity> GetTrigger(Entitas.IContext<ViewEntity> context) =>
      context.CreateCollector(ViewMatcher.HideFieldView);

    /// <summary>
    /// Rechecks the flag, so an entity that lost it again before this system ran does not hide the
    /// field.
    /// </summary>
    protected override bool Filter(ViewEntity entity) =>
      entity.isHideFieldView;

    protected override void Execute(List<ViewEntity> entities)
    {
      // The call runs once per batch, however many entities were collected.
      _fieldView.SetActive(false);
    }
  }
}
