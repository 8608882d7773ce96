/*
 * Handles the HealthLoss component on caskets. For each casket it may queue a lose-health
 * animation and raises negative health to zero. It then removes HealthLoss, so the casket is
 * collected again only when a new loss is added. ActivateCasketSystem later resets caskets whose
 * health has reached zero.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket
{
    /// <summary>
    /// Система обработки потери жизней у ящиков.
    /// </summary>
    public class CasketHealthLossHandleSystem : ReactiveSystemBase<GameEntity>, ICasketHealthLossHandleSystem
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public CasketHealthLossHandleSystem([JetBrains.Annotations.NotNull] GameContext gameContext) : base(
            gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            // ignore
        }

        /// <inheritdoc />
        protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(
                GameMatcher.AllOf(
                        GameMatcher.Casket,
                        GameMatcher.Health,
                        GameMatcher.HealthLoss)
                    .NoneOf(
                        GameMatcher.Destroyed));
        }

        /// <inheritdoc />
        protected override bool Filter(GameEntity entity)
        {
            return entity.hasCasket
                   && entity.hasHealth
                   && entity.hasHealthLoss
                   && !entity.isDestroyed;
        }

        /// <inheritdoc />
        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, c = entities.Count; i < c; i++)
            {
                GameEntity casket = entities[i];
                // Example: healthLoss 1 and health 1 give 1 + 1 - 1 = 1. healthLoss 1 and health
                // -1 give -1, so no animation intent is added.
                int health = casket.healthLoss.value + casket.health.value - 1;
                // An intent that is already pending is kept unchanged, and a negative value never
                // creates one.
                if (!casket.hasLoseHealthAnimationIntent
                    && health >= 0)
                {
                    casket.AddLoseHealthAnimationIntent(health);
                }

                // Health below zero is raised to 0. ReplaceHealth(0) also runs when the health is
                // already 0.
                if (casket.health.value <= 0)
                {
                    casket.ReplaceHealth(0);
                }

                // Removing HealthLoss ends this loss, so the next loss has to add the component
                // again to be handled.
                casket.RemoveHealthLoss();
            }
        }
    }
}
