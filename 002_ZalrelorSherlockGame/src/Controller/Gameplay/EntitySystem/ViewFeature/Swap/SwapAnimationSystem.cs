/*
 * Turns swap intents into swap animations. For each source side of a swap intent, it finds the
 * linked target entity and both views. It then builds either a plain swap animation or, when two
 * combo elements swap without cancellation, a super combo swap. Each animation is placed on a new
 * animation context entity together with the ids of the entities it blocks. Super combo entities
 * are read into a reused buffer once per Execute so each swap can find its matching super combo.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Swap {
    public class SwapAnimationSystem : ReactiveSystemBase<GameEntity>, ISwapAnimationSystem {
        private IFieldView _fieldView;
        private GameContext _gameContext;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;
        private IGameplayAnimationFactory _animationFactory;

        /// <summary>
        /// Holds every entity with SuperCombo. It is read into _superComboBuffer at the start of
        /// each Execute, and the buffer is cleared at the end, so no list is allocated per frame.
        /// </summary>
        private IGroup<GameEntity> _superComboGroup;
        private List<GameEntity> _superComboBuffer;

        public SwapAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] IFieldView fieldView,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext)
            : base(gameContext ?? throw new ArgumentNullException("gameContext")) {
            _gameContext = gameContext;
            _fieldView = fieldView ?? throw new ArgumentNullException("fieldView");
            _viewContext = viewContext ?? throw new ArgumentNullException("viewContext");
            _animationContext = animationContext ?? throw new ArgumentNullException("animationContext");
            _animationFactory = animationFactory ?? throw new ArgumentNullException("animationFactory");
            _superComboGroup = gameContext.GetGroup(GameMatcher.SuperCombo);
            _superComboBuffer = new List<GameEntity>();
        }

        #region ReactiveSystemBase

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.SwapIntent).NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity) {
            // Only the source half of a swap intent passes, so a pair produces one animation, not
            // two.
            return entity.hasSwapIntent && entity.swapIntent.isSource
                   && entity.hasPosition &&
                   !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities) {
            var fieldView = _fieldView;
            var gameContext = _gameContext;
            var animationContext = _animationContext;
            var viewContext = _viewContext;
            var animationFactory = _animationFactory;

            var count = entities.Count;

            var superCombos = _superComboBuffer;
            _superComboGroup.GetEntities(superCombos);

            for (var i = 0; i < count; i++) {
                var entity = entities[i];
                var swapIntent = entity.swapIntent;

                var sourceEntity = entity;
                var sourceId = sourceEntity.GetId();
                var targetId = swapIntent.linkedId;
                var targetEntity = gameContext.GetEntityWithId(targetId);

                // When the target is gone, lacks a position, or either view is missing, the swap
                // is skipped with a warning and no animation entity is made.
                if (targetEntity != null && targetEntity.hasPosition) {
                    var sourceView = sourceEntity.GetView(viewContext);
                    var targetView = targetEntity.GetView(viewContext);
                    if (targetView != null && sourceView != null) {
                        var sourcePosition = sourceEntity.position.value;
                        var targetPosition = targetEntity.position.value;
                        // Slave views are fetched for both entities, but only the plain swap uses
                        // them.
                        var sourceSlaveView = sourceEntity.GetSlaveView(gameContext, viewContext);
                        var targetSlaveView = targetEntity.GetSlaveView(gameContext, viewContext);
                        var sourceElementType = sourceEntity.GetElementType();
                        var elementType = targetEntity.GetElementType();

                        IAnimation swapAnimation;
                        int[] blockingEntites;
                        // A cancelled swap between two combos falls through to the plain swap,
                        // which receives the cancel flag itself.
                        if (sourceElementType == ElementType.Combo &&
                            elementType == ElementType.Combo &&
                            !sourceEntity.isSwapCanceled) {
                            // The super combo animation runs as its own animation entity with no
                            // blocking ids. The swap slot is filled by a wait that ends when that
                            // animation raises the Ready event, so the swap entry finishes at that
                            // point rather than at the end of the full effect.
                            var secondComboAnimation = animationFactory.CreateSuperComboSwap(
                                sourceView, targetView, sourcePosition, targetPosition,
                                CheckIfSuperComboRainbowPlus(targetEntity, sourceEntity));
                            animationContext.CreateEntity()
                                .AddAnimation(AnimationId.SwapElements, secondComboAnimation);
                            swapAnimation = animationFactory.CreateWaitForEvent(secondComboAnimation, "Ready");

                            // More than one super combo at once is only logged; the loop below
                            // still searches them all.
                            var superCombosLength = superCombos.Count;
                            if (superCombosLength > 1) {
                                this.LogWarn("Too many supercombo at the same time. Count: " + superCombosLength);
                            }

                            // Matches on both ids in the same direction, so a super combo stored
                            // with source and target reversed is not found.
                            GameEntity superComboEntity = null;
                            for (var j = 0; j < superCombosLength; j++) {
                                var tempEntity = superCombos[j];
                                var combo = tempEntity.superCombo;
                                if (combo.targetId == targetId && combo.sourceId == sourceId) {
                                    superComboEntity = tempEntity;
                                    break;
                                }
                            }

                            if (superComboEntity != null) {
                                // Including the super combo entity in the blocking ids ties it to
                                // the wait animation as well. If none matches, only the two
                                // swapped elements are blocked.
                                blockingEntites = new[] {sourceId, targetId, superComboEntity.GetId()};
                            } else {
                                this.LogWarn("Super combo not found for swap elements sourceId " + sourceId +
                                             ", targetId " + targetId);
                                blockingEntites = new[] {sourceId, targetId};
                            }
                        } else {
                            swapAnimation = animationFactory.CreateSwap(fieldView,
                                sourceView, targetView, sourceSlaveView, targetSlaveView,
                                sourcePosition, targetPosition, sourceEntity.isSwapCanceled);
                            blockingEntites = new[] {sourceId, targetId};
                        }

                        // Both branches end here, so every swap that passes the checks gets
                        // exactly one SwapElements entry here; the super combo case has already
                        // added a second.
                        animationContext.CreateEntity()
                            .AddAnimation(AnimationId.SwapElements, swapAnimation, blockingEntites);
                    } else {
                        this.LogWarn("Required swap views not found: " + sourceView + ", " + targetView);
                    }
                } else {
                    this.LogWarn("Swap target element not found or has no position: " + swapIntent.linkedId + ", " +
                                 targetEntity);
                }
            }

            superCombos.Clear();
        }

        #endregion

        public void Dispose() {
            _fieldView = null;
            _gameContext = null;
            _viewContext = null;
            _animationFactory = null;
            _animationContext = null;
            _superComboBuffer = null;
            _superComboGroup = null;
        }

        /// <summary>
        /// True when exactly one of the two is a rainbow combo: rainbow with regular gives true,
        /// while two rainbows or two regular combos give false.
        /// </summary>
        private bool CheckIfSuperComboRainbowPlus(GameEntity targetEntity, GameEntity sourceEntity) {
            return (targetEntity.isRainbowCombo && !sourceEntity.isRainbowCombo) ||
                   (sourceEntity.isRainbowCombo && !targetEntity.isRainbowCombo);
        }
    }
}
