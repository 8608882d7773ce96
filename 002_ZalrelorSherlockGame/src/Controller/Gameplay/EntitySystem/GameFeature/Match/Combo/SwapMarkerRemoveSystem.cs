/*
 * Clears SwapComboMarker from entities that hold it without a SwapIntent. It reacts when an entity
 * enters that state, either by getting the marker without an intent or by losing its intent, so
 * the marker lasts only while the swap intent does.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.Combo
{
  public class SwapMarkerRemoveSystem : ReactiveSystem<GameEntity>, ISwapMarkerRemoveSystem
  {
    public SwapMarkerRemoveSystem([NotNull] GameContext gameContext) :
      base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
    {
    }

    protected override ICollector<GameEntity> GetTrigger(
      IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.AllOf(GameMatcher.SwapComboMarker)
        .NoneOf(GameMatcher.SwapIntent));
    }

    protected override bool Filter(GameEntity entity)
    {
      // Rechecked because the entity may have changed after being collected.
      return entity.isSwapComboMarker && !entity.hasSwapIntent;
    }

    protected override void Execute(List<GameEntity> entities)
    {
      var count = entities.Count;
      for (int i = 0; i < count; i++)
      {
        entities[i].isSwapComboMarker = false;
      }
    }
  }
}
