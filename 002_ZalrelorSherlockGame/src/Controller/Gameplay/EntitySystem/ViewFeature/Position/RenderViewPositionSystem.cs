/*
 * Applies the computed view position to the view's game object as a local position, and applies a
 * rotation when the entity has one. This system reacts when a view entity has both View and
 * ViewPosition, after the render position system has added ViewPosition.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position
{
  public class RenderViewPositionSystem :
    Entitas.ReactiveSystem<ViewEntity>, IRenderViewPositionSystem
  {
    public RenderViewPositionSystem(
      [NotNull] ViewContext viewContext) : base(viewContext ?? throw new ArgumentNullException(nameof(viewContext)))
    { }

    protected override Entitas.ICollector<ViewEntity> GetTrigger(Entitas.IContext<ViewEntity> context) =>
      context.CreateCollector(ViewMatcher.AllOf(ViewMatcher.View, ViewMatcher.ViewPosition));

    protected override bool Filter(ViewEntity entity) =>
      entity.hasViewPosition && entity.hasView;

    protected override void Execute(List<ViewEntity> entities)
    {
      for (int i = 0, count = entities.Count; i < count; i++)
      {
        var entity = entities[i];
        var gameObject = entity.view.gameObject;

        // A view whose game object is null is skipped without a warning.
        if (gameObject != null)
        {
          gameObject.localPosition = entity.viewPosition.position;
          if (entity.hasViewRotation)
          {
            // Rotation goes to the rotation property, while position goes to localPosition.
            gameObject.rotation = entity.viewRotation.rotation;
          }
        }
      }
    }
  }
}
