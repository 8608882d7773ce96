/*
 * Reacts to game entities that gain a view element and a collect-animation intent while not
 * animation-locked, checks them again, and passes each one to the inherited HandleEntity.
 */
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class DefaultCollectAnimationSystem : CollectAnimationSystem, IDefaultCollectAnimationSystem
    {
        public DefaultCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext)
            : base(animationFactory, gameContext, animationContext, viewContext)
        {
        }

        /// <summary>
        /// The collector picks up entities as they come to match both components without
        /// AnimationLocked, so a locked entity is not collected.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.ViewElement, GameMatcher.CollectAnimationIntent)
                    .NoneOf(GameMatcher.AnimationLocked)
            );
        }

        /// <summary>
        /// Collected entities may have changed since they were gathered, so the match is checked
        /// again here, adding the viewElement.isCreated condition that the trigger cannot express.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return entity.hasViewElement
                && entity.viewElement.isCreated
                && entity.isCollectAnimationIntent
                && !entity.isAnimationLocked;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Entities are handled one at a time in collection order, each with a null second
            // argument.
            for (int i = 0, count = entities.Count; i < count; ++i)
                HandleEntity(entities[i], null);
        }
    }
}
