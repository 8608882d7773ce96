/*
 * Reacts to entities that have gained Health and HealthLoss and are neither collected nor
 * destroyed. For each one it may queue a health-loss animation, marks the entity collected once
 * its health is zero, and asks the main-layer element at the same position to re-check its match
 * demand. It then removes HealthLoss, so each loss is handled once and a new HealthLoss triggers
 * the system again.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
  public class HealthLossHandleSystem : ReactiveSystemBase<GameEntity>, IHealthLossHandleSystem
  {
    private GameContext _gameContext;

    public HealthLossHandleSystem([NotNull] GameContext gameContext) : base(gameContext ??
        throw new ArgumentNullException(nameof(gameContext)))
    {
      _gameContext = gameContext;
    }

    protected override ICollector<GameEntity> GetTrigger(
      IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher
        .AllOf(GameMatcher.Health, GameMatcher.HealthLoss)
        .NoneOf(GameMatcher.Collected, GameMatcher.Destroyed));
    }

    protected override bool Filter(GameEntity entity)
    {
      return entity.hasHealth && entity.hasHealthLoss &&
             !entity.isCollected && !entity.isDestroyed;
    }

    protected override void Execute(List<GameEntity> entities)
    {
      var count = entities.Count;
      var gameContext = _gameContext;
      for (int i = 0; i < count; i++)
      {
        var entity = entities[i];

        // Example: a loss of 2 leaving health 0 gives 1, while a loss of 1 leaving health 0 gives
        // 0, so no intent is added. An intent that is already present is not replaced.
        var healthLossAnimationCount =
          entity.healthLoss.value + entity.health.value - 1;

        if (!entity.hasLoseHealthAnimationIntent && healthLossAnimationCount > 0)
        {
          entity.AddLoseHealthAnimationIntent(healthLossAnimationCount);
        }

        var needMatchCovers = false;
        var mainLayerItem = gameContext.GetMainLayerElementAtPos(entity.position.value);
        if (entity.health.value == 0)
        {
          entity.isCollected = true;
          entity.isCollectAnimationIntent = true;
          needMatchCovers = entity.hasCoverLayer;
        }
        else
        {
          needMatchCovers = true;
        }

        if (needMatchCovers && mainLayerItem != null)
        {
          mainLayerItem.MatchDemand(false);
        }

        entity.RemoveHealthLoss();
      }
    }
  }
}
