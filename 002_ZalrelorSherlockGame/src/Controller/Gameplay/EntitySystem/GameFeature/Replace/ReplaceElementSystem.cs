/*
 * Carries out replace requests held on state entities. For each request with valid source and
 * target ids, it looks up both game entities and destroys the target. The source takes the
 * target's position and is flagged for a view update and a match check. The request is then marked
 * replaced and destroyed. If a lookup fails, the request is left as it is with warnings and is
 * collected again only after a later change brings it back into the matched group.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Replace
{
    /// <summary>
    /// Система исполнения запроса на замену.
    /// </summary>
    public class ReplaceElementSystem : ReactiveSystemBase<StateEntity>, IReplaceElementSystem
    {
        private GameContext _gameContext;

        public ReplaceElementSystem([NotNull] StateContext stateContext,
                                    [NotNull] GameContext gameContext)

                : base(stateContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _gameContext = gameContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            // The locks are NoneOf terms, so clearing either one brings the request back into the
            // group and it is collected then.
            return context.CreateCollector(
                    StateMatcher
                        .AllOf(
                            StateMatcher.ReplaceElement,
                            StateMatcher.Source,
                            StateMatcher.Target)
                        .NoneOf(
                            StateMatcher.ReplaceElementLocked,
                            StateMatcher.Destroyed,
                            StateMatcher.AnimationLocked,
                            StateMatcher.ElementReplaced)
            );
        }

        protected override bool Filter(StateEntity entity)
        {
            return
                    entity.isReplaceElement &&
                    entity.hasSource &&
                    entity.source.entityId >= 0 &&
                    entity.hasTarget &&
                    entity.target.entityId >= 0 &&
                    !entity.isReplaceElementLocked &&
                    !entity.isDestroyed &&
                    !entity.isAnimationLocked &&
                    !entity.isElementReplaced;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var gameContext = _gameContext;

            var l = entities.Count;
            for (var i = 0; i < l; i++)
            {
                var replaceItemEntity = entities[i];

                var targetEntity = gameContext.GetEntityWithId(replaceItemEntity.target.entityId);
                var sourceEntity = gameContext.GetEntityWithId(replaceItemEntity.source.entityId);

                // The target must have a position, because the source takes it over; the source
                // needs no position.
                if (targetEntity != null && targetEntity.hasPosition && sourceEntity != null)
                {
                    targetEntity.isDestroyed = true;

                    // AddPosition, not Replace, is used, so the source must not already hold a
                    // Position; Entitas throws when a component the entity already has is added
                    // again.
                    sourceEntity.AddPosition(targetEntity.position.value);
                    sourceEntity.isUpdateViewPosition = true;
                    sourceEntity.MatchDemand();

                    // ElementReplaced and Destroyed are both NoneOf terms, so the same request is
                    // never carried out twice.
                    replaceItemEntity.isElementReplaced = true;
                    replaceItemEntity.isDestroyed = true;
                }
                else
                {
                    // Nothing changes on this path, so the request stays alive for a later retry.
                    if (targetEntity == null)
                        LogWarn($"Target entity with id {replaceItemEntity.target.entityId} not found");
                    else if (!targetEntity.hasPosition)
                        LogWarn($"Target entity hasn't position: {targetEntity}");

                    if (sourceEntity == null)
                        LogWarn($"Source entity with id {replaceItemEntity.source.entityId} not found");
                }
            }
        }
    }
}
