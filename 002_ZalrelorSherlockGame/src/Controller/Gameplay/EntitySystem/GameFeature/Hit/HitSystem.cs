/*
 * Applies pending Hit damage each frame to positioned entities that have Health and are not
 * collected or destroyed. Health drops, the real loss accumulates in HealthLoss, Hit is removed,
 * and a HitApplied entity recording the position is created in the state context. The HealthLoss
 * added here is what HealthLossHandleSystem reacts to.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
  public class HitSystem : IHitSystem
  {
    private StateContext _stateContext;
    private IGroup<GameEntity> _hitElements;
    private List<GameEntity> _hitElementsBuffer;

    public HitSystem(
      [NotNull] GameContext gameContext,
      [NotNull] StateContext stateContext)
    {
      if (gameContext == null)
      {
        throw new ArgumentNullException(nameof(gameContext));
      }

      if (stateContext == null)
      {
        throw new ArgumentNullException(nameof(stateContext));
      }

      _stateContext = stateContext;

      _hitElements = gameContext.GetGroup(GameMatcher
        .AllOf(GameMatcher.Position, GameMatcher.Health, GameMatcher.Hit)
        .NoneOf(GameMatcher.Collected, GameMatcher.Destroyed));
      _hitElementsBuffer = new List<GameEntity>();
    }

    public void Execute()
    {
      var stateContext = _stateContext;
      // Entities are copied into the buffer first, because removing Hit below takes them out of
      // the group.
      var hitEntities = _hitElements.GetEntities(_hitElementsBuffer);
      var count = hitEntities.Count;
      for (int i = 0; i < count; i++)
      {
        var hitEntity = hitEntities[i];

        var hitDamage = hitEntity.hit.damage;
        var hitHealthValue = hitEntity.health.value;
        // Damage is clamped to current health: health 2 with damage 5 becomes damage 2 and health
        // 0, so HealthLoss records only the health actually lost.
        if (hitDamage > hitHealthValue)
        {
          hitDamage = hitHealthValue;
        }

        hitHealthValue = hitHealthValue - hitDamage;

        hitEntity.ReplaceHealth(hitHealthValue);

        var healthLoss = hitEntity.hasHealthLoss ? hitEntity.healthLoss.value : 0;
        hitEntity.ReplaceHealthLoss(healthLoss + hitDamage);

        hitEntity.RemoveHit();

        // создаём сущности с информацией о нанесённых уронах - нужно для трявки и других анимаций
        var hitAppliedStateEntity = stateContext.CreateEntity();
        hitAppliedStateEntity.AddHitApplied(hitEntity.position.value);
      }

      _hitElementsBuffer.Clear();
    }
  }
}
