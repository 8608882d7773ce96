/*
 * Starts collect animations for cover-layer elements that have a created view, carry a collect
 * intent and are not animation-locked. For each cover it looks up a main-layer element at the same
 * position, if there is one. It then passes that element to the shared HandleEntity, so the
 * element's id joins the cover's animation.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    public class CoverCollectAnimationSystem :
        CollectAnimationSystem, ICoverCollectAnimationSystem
    {
        /// <summary>
        /// The base class keeps the game context private, so this copy is used for the position
        /// lookup.
        /// </summary>
        private GameContext _gameContext;

        public CoverCollectAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) : base(animationFactory, gameContext, animationContext, viewContext)
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher
                .AllOf(GameMatcher.ViewElement, GameMatcher.CoverLayer, GameMatcher.CollectAnimationIntent)
                .NoneOf(GameMatcher.AnimationLocked));
        }

        protected override bool Filter(GameEntity entity)
        {
            // The trigger cannot test isCreated, so that test happens here. Entities that lost the
            // intent or gained a lock after collection are also dropped.
            return entity.hasViewElement && entity.viewElement.isCreated && entity.hasCoverLayer &&
                   entity.isCollectAnimationIntent && !entity.isAnimationLocked;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var cover = entities[i];
                GameEntity connected = null;
                // A cover without a position gets an animation keyed only by its own id.
                if (cover.hasPosition)
                {
                    connected = _gameContext.GetAnyMainLayerElementAtPos(cover.position.value);
                }

                HandleEntity(cover, connected);
            }
        }
    }
}
