/*
 * Plays the lose-health animation for entities with a view element and a lose-health intent that
 * are not animation-locked; collected candidates are rechecked by Filter and each is handed to the
 * inherited HandleEntity.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health {
    public class DefaultLoseHealthAnimationSystem : LoseHealthAnimationSystem,
        IDefaultLoseHealthAnimationSystem {
        public DefaultLoseHealthAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext, [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) : base(animationFactory, gameContext, animationContext, viewContext) { }

        protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher
                .AllOf(GameMatcher.ViewElement, GameMatcher.LoseHealthAnimationIntent)
                .NoneOf(GameMatcher.AnimationLocked));
        }

        /// <summary>
        /// Rechecks at execution, since components may change after collection, and also demands a
        /// created view element, which the matcher cannot test.
        /// </summary>
        protected override bool Filter(GameEntity entity) {
            return entity.hasViewElement && entity.viewElement.isCreated
                                         && entity.hasLoseHealthAnimationIntent && !entity.isAnimationLocked;
        }

        /// <summary>
        /// The second HandleEntity argument is always null here.
        /// </summary>
        protected override void Execute(List<GameEntity> entities) {
            for (var i = 0; i < entities.Count; i++)
                HandleEntity(entities[i], null);
        }
    }
}
