using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position
{
  /// <summary>
  /// Converts an entity's cell position into a view position on its view entity. The result is the
  /// centre of the entity's footprint, scaled by CELL_SIZE, with y negated so rows go downward. It
  /// handles entities marked UpdateViewPosition, and then clears the mark.
  /// </summary>
  public class RenderPositionSystem :
    ReactiveSystemBase<GameEntity>, IRenderPositionSystem
  {
    private ViewContext _viewContext;

    public RenderPositionSystem(
      [NotNull] GameContext gameContext,
      [NotNull] ViewContext viewContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
    {
      if (viewContext == null)
        throw new ArgumentNullException(nameof(viewContext));

      _viewContext = viewContext;
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.AllOf(GameMatcher.ViewElement, GameMatcher.UpdateViewPosition));

    protected override bool Filter(GameEntity entity) =>
      entity.hasPosition &&
      entity.hasViewElement &&
      entity.viewElement.isCreated &&
      entity.isUpdateViewPosition &&
      !entity.IsPositionRenderLocked() &&
      (!entity.isFollower || !entity.hasFollowLink);

    protected override void Execute(List<GameEntity> entities)
    {
      var viewContext = _viewContext;
      for (int i = 0, count = entities.Count; i < count; i++)
      {
        var entity = entities[i];
        var viewEntity = viewContext.GetEntityWithId(entity.viewElement.viewElementId);

        if (viewEntity != null)
        {
          var pos = entity.position.value;
          var size = entity.hasSize ? entity.size : null;
          // Without a Size component the footprint is one cell by one cell.
          var width = size != null ? size.width : 1;
          var height = size != null ? size.height : 1;
          var offset = viewEntity.hasViewOffset ? viewEntity.viewOffset.cellOffset : UnityEngine.Vector2.zero;
          // The cell offset is added before scaling. Example: pos (2,3), size 2x1, no offset gives
          // x = 3 * CELL_SIZE and y = -3.5 * CELL_SIZE. Dividing by 2f keeps the half cell for odd
          // sizes.
          var viewPos = new UnityEngine.Vector3(GameplayViewSettings.CELL_SIZE * (pos.x + offset.x + width / 2f),
            -GameplayViewSettings.CELL_SIZE * (pos.y + offset.y + height / 2f));
          viewEntity.AddViewPosition(viewPos);
        }
        else
        {
          LogWarn("View for entity " + entity + " not found.");
        }

        // The mark is cleared even when no view was found, so the entity is not tried again until
        // UpdateViewPosition is set again.
        entity.isUpdateViewPosition = false;
      }
    }
  }
}
