/*
 * Starts the lose-health animation for cover-layer elements whose view has been created and that
 * are not animation-locked. The collector gathers entities that gain ViewElement, CoverLayer and
 * LoseHealthAnimationIntent together without AnimationLocked. Execute then passes each entity to
 * the inherited HandleEntity, along with any main-layer element that shares its cell.
 */
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health
{
    public class CoverLoseHealthAnimationSystem : LoseHealthAnimationSystem, ICoverLoseHealthAnimationSystem
    {
        private GameContext _gameContext;

        public CoverLoseHealthAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
                                              [NotNull] GameContext gameContext,
                                              [NotNull] AnimationContext animationContext,
                                              [NotNull] ViewContext viewContext)
            : base(animationFactory, gameContext, animationContext, viewContext)
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.ViewElement,
                                                             GameMatcher.CoverLayer,
                                                             GameMatcher.LoseHealthAnimationIntent)
                                                      .NoneOf(GameMatcher.AnimationLocked));
        }

        /// <summary>
        /// Checked again when the collected batch executes, so an entity that lost a component or
        /// became AnimationLocked after it was collected is skipped. The view's isCreated flag is
        /// checked only here, not in the matcher.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return entity.hasViewElement && entity.viewElement.isCreated &&
                   entity.hasCoverLayer &&
                   entity.hasLoseHealthAnimationIntent &&
                   !entity.isAnimationLocked;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, iMax = entities.Count; i < iMax; i++)
            {
                var entity = entities[i];

                // Stays null when the cover has no Position, so HandleEntity then receives null as
                // its second argument.
                GameEntity anotherElement = null;
                if (entity.hasPosition)
                {
                    anotherElement = _gameContext.GetAnyMainLayerElementAtPos(entity.position.value);
                }

                HandleEntity(entity, anotherElement);
            }
        }
    }
}
