/*
 * Turns shuffle-animation intents on game entities into shuffle animations. On each Execute it
 * takes the entities that have the intent, a position and a view element. Once the view is created
 * and the stored initial position differs from the current one, it gets a shuffle animation from
 * the factory and puts it on a new animation-context entity.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Shuffle
{
    /// <summary>
    /// Система, создающая анимацию перестановки.
    /// </summary>
    public class ShuffleAnimationSystem : SystemBase, IShuffleAnimationSystem
    {
        private AnimationContext _animationContext;
        private ViewContext _viewContext;
        private IGameplayAnimationFactory _animationFactory;

        /// <summary>Группа сущностей "Намерение анимации перестановки".</summary>
        private IGroup<GameEntity> _intents;

        /// <summary>
        /// Reused list that receives the group snapshot on each Execute, so no list is allocated
        /// per call.
        /// </summary>
        private List<GameEntity> _intentBuffer;

        public ShuffleAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext, [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext)
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            this._animationContext = animationContext;
            this._viewContext = viewContext;
            this._animationFactory = animationFactory;
            this._intents = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.ShuffleAnimationIntent,
                GameMatcher.Position, GameMatcher.ViewElement));

            this._intentBuffer = new List<GameEntity>();
        }

        public void Execute()
        {
            var viewContext = this._viewContext;
            var animationContext = this._animationContext;
            var animationFactory = this._animationFactory;

            // The loop walks a snapshot, not the live group, because removing the intent below
            // takes the entity out of the group mid-loop.
            var intents = this._intents.GetEntities(_intentBuffer);

            for (int i = 0, len = intents.Count; i < len; i++)
            {
                // Анимация перестановки
                var e = intents[i];

                // An entity whose view is not created yet keeps its intent and stays in the group,
                // so it is tried again on the next Execute.
                if (e.viewElement.isCreated)
                {
                    var view = e.GetView(viewContext);
                    if (view != null)
                    {
                        // Анимация

                        var fromPos = e.shuffleAnimationIntent.initialPos;
                        var toPos = e.position.value;
                        // An element whose position did not change has nothing to animate, but its
                        // intent is still removed below.
                        if (fromPos != toPos)
                        {
                            IAnimation animation = animationFactory.CreateShuffle(view, fromPos, toPos);

                            // Добавление в систему анимаций
                            var animationEntity = animationContext.CreateEntity();
                            // The animation entity stores the shuffled entity's id, which ties the
                            // animation back to that game entity.
                            animationEntity.AddAnimation(AnimationId.Shuffle, animation, new[] {e.GetId()});
                        }
                    }

                    // This also runs when the view lookup returned null or no animation was made,
                    // so those intents are dropped rather than retried.
                    e.RemoveShuffleAnimationIntent();
                }
            }

            // Clearing the buffer releases the handled entities until the next call.
            this._intentBuffer.Clear();
        }
    }
}
