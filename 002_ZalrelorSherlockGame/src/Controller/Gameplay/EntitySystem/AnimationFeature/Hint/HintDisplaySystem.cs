/*
 * Builds and starts the swap-hint animation for the move currently offered to the player. It
 * reacts when an AvailablePlayerAction is added to a state entity that is neither
 * hint-display-locked nor destroyed. If the field is idle and the game is in Playing, it resolves
 * the primary target, the secondary target and any matched elements to their views. A combo
 * element is placed first, the factory builds the hint, and the new animation entity's id replaces
 * the action entity's AnimationLink so HintHideSystem can stop it.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    public class HintDisplaySystem : ReactiveSystemBase<StateEntity>, IHintDisplaySystem
    {
        private IGameplayAnimationFactory _animationFactory;
        private IFieldView _fieldView;

        private StateContext _stateContext;
        private GameContext _gameContext;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;

        public HintDisplaySystem([NotNull] IGameplayAnimationFactory animationFactory,
                                 [NotNull] IFieldView fieldView,
                                 [NotNull] StateContext stateContext,
                                 [NotNull] GameContext gameContext,
                                 [NotNull] AnimationContext animationContext,
                                 [NotNull] ViewContext viewContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            _animationFactory = animationFactory;
            _fieldView = fieldView;
            _stateContext = stateContext;
            _gameContext = gameContext;
            _animationContext = animationContext;
            _viewContext = viewContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.AvailablePlayerAction)
                                                       .NoneOf(StateMatcher.HintDisplayLocked, StateMatcher.Destroyed));
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.hasAvailablePlayerAction && !entity.isHintDisplayLocked && !entity.isDestroyed;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            if (entities.Count > 1)
            {
                LogWarn($"AvailablePlayerActionComponent is unique, there should not be multiple entities with it");
            }

            // Same gate as HintDelaySystem; when it fails, this batch produces no hint and nothing
            // in this system retries it.
            if (_stateContext.hasAvailablePlayerAction && _gameContext.isFieldIdle && _stateContext.IsGameStateOneOf(GameState.Playing))
            {
                var viewContext = _viewContext;
                var gameContext = _gameContext;

                // Only the first entity is used, in line with the uniqueness warning above.
                var actionEntity = entities[0];
                var actionComponent = actionEntity.availablePlayerAction;
                // Either lookup can return null. A missing secondary target is allowed, while a
                // primary target without a view ends in the warning below.
                var element1 = gameContext.GetEntityWithId(actionComponent.primaryTargetId);
                var element2 = gameContext.GetEntityWithId(actionComponent.secondaryTargetId);

                var element1View = element1?.GetView(viewContext);
                var element2View = element2?.GetView(viewContext);
                if (element1View != null)
                {
                    var matchedElementIds = actionComponent.matchedElementIds;
                    // Stays null when the action lists no matched elements or an empty array, so
                    // the factory then receives null rather than an empty array.
                    IGameObject[] matchedElementViews = null;
                    if (matchedElementIds != null)
                    {
                        var matchedElementsCount = matchedElementIds.Length;
                        if (matchedElementsCount > 0)
                        {
                            matchedElementViews = new IGameObject[matchedElementsCount];
                            for (var i = 0; i < matchedElementsCount; i++)
                            {
                                var entityId = matchedElementIds[i];
                                var entity = gameContext.GetEntityWithId(entityId);
                                // A matched id with no entity or no view leaves a null slot, which
                                // keeps the indices aligned with matchedElementIds.
                                var element = entity?.GetView(viewContext);
                                matchedElementViews[i] = element;
                            }
                        }
                    }

                    // With no secondary target, e2Type stays None and both positions keep their
                    // default value.
                    var e1Type = element1.GetElementType();
                    var e2Type = ElementType.None;
                    var e1Pos = default(Component.Position);
                    var e2Pos = default(Component.Position);
                    if (element2 != null)
                    {
                        e2Type = element2.GetElementType();
                        // Positions are read only when a secondary target exists, which assumes
                        // that both elements then carry a Position component.
                        e1Pos = element1.position.value;
                        e2Pos = element2.position.value;
                    }

                    // Puts a combo secondary target first. For example, an ordinary primary and a
                    // Combo secondary exchange views and types, so element1View shows the combo
                    // and e2Type becomes the primary's type. The positions are not exchanged and
                    // keep primary/secondary order.
                    if ((e1Type != ElementType.Combo) && (e2Type == ElementType.Combo))
                    {
                        Swap(ref element1View, ref element2View);
                        Swap(ref e1Type, ref e2Type);
                    }

                    var hintAnimation = _animationFactory.CreateSwapHint(_fieldView,
                                                                         element1View,
                                                                         element2View,
                                                                         matchedElementViews,
                                                                         e2Type,
                                                                         e1Pos,
                                                                         e2Pos);
                    var animationEntity = _animationContext.CreateEntity();
                    animationEntity.AddAnimation(AnimationId.MoveHint, hintAnimation, null, false, null);
                    // Replace rather than Add, because HintDelaySystem may already have left a
                    // link to its delay animation on the same entity.
                    actionEntity.ReplaceAnimationLink(animationEntity.GetId());
                }
                else
                {
                    LogWarn($"Primary target view was not found: primary target ({element1})");
                }
            }
        }

        private void Swap<T>(ref T a, ref T b)
        {
            T tmp = a;
            a = b;
            b = tmp;
        }
    }
}
