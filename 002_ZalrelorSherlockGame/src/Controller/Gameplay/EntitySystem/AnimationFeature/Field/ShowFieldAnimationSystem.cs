/*
 * Hides the field view at start, then plays one show-field animation when the game state becomes
 * Ready without a show-field lock. After Initialize, every state entity that gains a
 * passive-boosters or playing state intent is flagged with isWaitShowFieldLock. Execute builds the
 * animation keyed by the ready state entity and all of those intent entities, then clears their
 * wait flags. It also unsubscribes the handler and deactivates the system. Initialize must run
 * before Execute, because Execute uses the group Initialize stores.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Field
{
    public class ShowFieldAnimationSystem :
        ReactiveSystemBase<StateEntity>, IShowFieldAnimationSystem
    {
        [NotNull] private readonly StateContext _stateContext;
        [NotNull] private readonly IGameplayAnimationFactory _animationFactory;
        [NotNull] private readonly AnimationContext _animationContext;
        [NotNull] private readonly IFieldView _fieldView;
        /// <summary>
        /// This field is set in Initialize and then used by Execute to find and release the intent
        /// entities.
        /// </summary>
        private IGroup<StateEntity> _stateIntentGroup;

        public ShowFieldAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IFieldView fieldView,
            [NotNull] AnimationContext animationContext,
            [NotNull] StateContext stateContext) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            _stateContext = stateContext;
            _animationFactory = animationFactory ??
                                throw new ArgumentNullException(nameof(animationFactory));
            _fieldView = fieldView ?? throw new ArgumentNullException(nameof(fieldView));
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.GameState)
                .NoneOf(StateMatcher.ShowFieldLocked));
        }

        protected override bool Filter(StateEntity entity)
        {
            // Only the Ready state counts, and a show-field lock added after collection cancels
            // it.
            return entity.hasGameState && entity.gameState.current == GameState.Ready && !entity.isShowFieldLocked;
        }

        public void Initialize()
        {
            _fieldView.Hide();
            var stateIntentGroup = _stateContext.GetGroup(StateMatcher.AnyOf(
                StateMatcher.PassiveBoostersGameStateIntent,
                StateMatcher.PlayingGameStateIntent));
            // From here on, each new passive-boosters or playing intent is held with the wait flag
            // until the animation is created.
            stateIntentGroup.OnEntityAdded += OnAddStateIntent;
            _stateIntentGroup = stateIntentGroup;
        }

        protected override void Execute(System.Collections.Generic.List<StateEntity> entities)
        {
            // Only the first collected state entity is used for the animation ids.
            var stateEntity = entities[0];
            var stateIds = BufferUtils<int>.Get();
            stateIds.Add(stateEntity.GetId());

            // Removing the handler means intents added after this point are no longer flagged.
            _stateIntentGroup.RemoveAllEventHandlers();
            var entitiesBuffer = BufferUtils<StateEntity>.Get();
            _stateIntentGroup.GetEntities(entitiesBuffer);
            for (int i = 0, count = entitiesBuffer.Count; i < count; i++)
            {
                var entity = entitiesBuffer[i];
                stateIds.Add(entity.GetId());
                // Each intent entity has its id added to the animation and its wait flag cleared.
                // For example, a ready state entity plus one playing intent gives two ids.
                entity.isWaitShowFieldLock = false;
            }

            var animation = _animationFactory.CreateShowField(_fieldView);
            _animationContext.CreateStateAnimation(AnimationId.ShowField, animation, stateIds.ToArrayAndClear());

            // Deactivating the reactive system makes this a one-time action, so the field is shown
            // only once.
            Deactivate();

            BufferUtils<StateEntity>.Clear(entitiesBuffer);
        }

        private void OnAddStateIntent(IGroup<StateEntity> group, StateEntity entity, int index,
            IComponent component)
        {
            entity.isWaitShowFieldLock = true;
        }
    }
}
