/*
 * Turns a TopDownHit on a main-layer entity into Hit components. The damage first goes to a cover
 * element with Health at the same position, and only what the cover cannot absorb reaches the
 * entity itself, unless that entity is collected or destroyed. Damage from several sources adds up
 * in one Hit. Cleanup logs and strips any TopDownHit still present afterwards, such as one on an
 * entity outside the main layer, which the collector never picks up.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
  public class TopDownHitSystem : ReactiveSystemBase<GameEntity>, ITopDownHitSystem
  {
    private GameContext _gameContext;
    private IGroup<GameEntity> _topDowHitGroup;

    private List<GameEntity> _entitiesBuffer;

    public TopDownHitSystem([NotNull] GameContext gameContext) : base(gameContext
      ?? throw new ArgumentNullException(nameof(gameContext)))
    {
      _gameContext = gameContext;
      _topDowHitGroup = _gameContext.GetGroup(GameMatcher.TopDownHit);
      _entitiesBuffer = new List<GameEntity>();
    }

    public void Cleanup()
    {
      var entityCount = _topDowHitGroup.count;
      if (entityCount > 0)
      {
        ULog.Error("Unhandled top down hits found. Quantity: " + entityCount);
        // Copied to the buffer because removing the component shrinks the group during the loop.
        var entities = _topDowHitGroup.GetEntities(_entitiesBuffer);
        for (int i = 0; i < entityCount; i++)
        {
          entities[i].RemoveTopDownHit();
        }
      }
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.AllOf(
        GameMatcher.MainLayer, GameMatcher.TopDownHit));
    }

    protected override bool Filter(GameEntity entity)
    {
      return entity.isMainLayer && entity.hasTopDownHit;
    }

    protected override void Execute(List<GameEntity> entities)
    {
      var count = entities.Count;
      var gameContext = _gameContext;
      for (int i = 0; i < count; i++)
      {
        var entity = entities[i];
        var topDownHit = entity.topDownHit;
        entity.RemoveTopDownHit();
        var damage = topDownHit.damage;

        if (entity.hasPosition)
        {
          var coverEntity = gameContext.GetCoverElementAtPos(entity.position.value,
            CanBeHitTarget);
          if (coverEntity != null)
          {
            // Health already claimed by a pending Hit is subtracted first. Example: cover health
            // 3, pending hit 1 and damage 5 give 2, so the cover takes 2 more and 3 passes on;
            // damage 1 would be absorbed fully.
            var health = coverEntity.health.value;
            if (coverEntity.hasHit)
            {
              health -= coverEntity.hit.damage;
            }

            if (health > damage)
            {
              ApplyHit(coverEntity, damage);
              damage = 0;
            }
            else
            {
              ApplyHit(coverEntity, health);
              damage -= health;
            }
          }
        }

        if (!entity.isCollected && !entity.isDestroyed)
        {
          ApplyHit(entity, damage);
        }
      }
    }

    private bool CanBeHitTarget(GameEntity entity)
    {
      return entity.hasHealth;
    }

    /// <summary>
    /// Damage of zero or less adds nothing; otherwise it is added to any existing Hit.
    /// </summary>
    private void ApplyHit(GameEntity entity, int damage)
    {
      if (damage > 0)
      {
        if (!entity.hasHit)
        {
          entity.AddHit(damage);
        }
        else
        {
          entity.ReplaceHit(entity.hit.damage + damage);
        }
      }
    }
  }
}
