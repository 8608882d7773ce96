/*
 * Starts the animations that show one field element being replaced by another. It reacts to state
 * entities marked ReplaceElement and ElementReplaced that carry Source and Target ids, and
 * resolves both elements and their views. It then picks an animation by the action type: bonus,
 * casket crystal, rainbow super combo, accumulative bonus or passive booster, falling back to the
 * bonus replace animation with a warning. Each result goes on a new animation entity with the
 * source id and, usually, the target id. Within one Execute, crystals from the same casket share
 * one activate animation through a buffer and receive consecutive indices.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;
using UnityEngine;
using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Replace
{
    public class ReplaceElementAnimationSystem : ReactiveSystemBase<StateEntity>, IReplaceElementAnimationSystem
    {
        /// <summary>
        /// Delay in seconds passed to the rainbow super combo replace animation.
        /// </summary>
        private const float RAINBOW_SUPER_COMBO_REPLACE_DELAY = 0.15f;

        private IFieldView _fieldView;
        private IGameTemplateProvider _templateProvider;
        private GameContext _gameContext;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;
        private IGameplayAnimationFactory _animationFactory;

        /// <summary>
        /// Keyed by casket entity id. Holds that casket's activate animation and the index of the
        /// last crystal handed out in the current Execute, and is cleared at the end of every
        /// Execute.
        /// </summary>
        private Dictionary<int, (IGameplayAnimatedViewAnimation animation, int counter)> _casketActivateAnimationsBuffer;

        public ReplaceElementAnimationSystem([NotNull] IGameplayAnimationFactory animationFactory,
                                             [NotNull] IFieldView fieldView,
                                             [NotNull] IGameTemplateProvider templateProvider,
                                             [NotNull] AnimationContext animationContext,
                                             [NotNull] GameContext gameContext,
                                             [NotNull] StateContext stateContext,
                                             [NotNull] ViewContext viewContext)
            : base(stateContext)
        {
            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }
            if (fieldView == null)
            {
                throw new ArgumentNullException(nameof(fieldView));
            }
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            if (viewContext == null)
            {
                throw new ArgumentNullException(nameof(viewContext));
            }

            _fieldView = fieldView;
            _templateProvider = templateProvider ?? throw new ArgumentNullException(nameof(templateProvider));
            _animationFactory = animationFactory;
            _animationContext = animationContext;
            _gameContext = gameContext;
            _viewContext = viewContext;
            _casketActivateAnimationsBuffer = new Dictionary<int, (IGameplayAnimatedViewAnimation animation, int counter)>();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(StateMatcher.ReplaceElement,
                                                              StateMatcher.Source,
                                                              StateMatcher.Target,
                                                              StateMatcher.ElementReplaced));
        }

        /// <summary>
        /// Negative ids are rejected here, so Execute looks up both elements without checking the
        /// ids again.
        /// </summary>
        protected override bool Filter(StateEntity entity)
        {
            return entity.isReplaceElement &&
                   entity.hasSource &&
                   entity.source.entityId >= 0 &&
                   entity.hasTarget &&
                   entity.target.entityId >= 0 &&
                   entity.isElementReplaced;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var fieldView = _fieldView;
            var gameContext = _gameContext;
            var animationContext = _animationContext;
            var animationFactory = _animationFactory;
            var viewContext = _viewContext;
            var casketActivateAnimationsBuffer = _casketActivateAnimationsBuffer;

            for (int i = 0, iMax = entities.Count; i < iMax; i++)
            {
                var entity = entities[i];

                var targetId = entity.target.entityId;
                var sourceId = entity.source.entityId;

                // Either lookup can return null; that case and a target without position only log
                // a warning and skip this entity.
                var targetEntity = gameContext.GetEntityWithId(targetId);
                var sourceEntity = gameContext.GetEntityWithId(sourceId);

                if (targetEntity != null && sourceEntity != null && targetEntity.hasPosition)
                {
                    var targetView = targetEntity.GetView(viewContext);
                    // The source's view entity is kept because the rainbow booster branch flags it
                    // and passes its id as a reactive entity of the animation.
                    var viewSourceEntity = sourceEntity.GetViewEntity(viewContext);
                    var sourceView = viewSourceEntity.GetView();

                    if (targetView != null && sourceView != null && viewSourceEntity != null)
                    {
                        IAnimation animation = null;
                        bool createUpdateGameElementViewIntent = false;
                        // Defaults for the common case: the target id is listed with the source in
                        // the static entity ids, and no view-update intent is added.
                        bool isTargetElementDestroyed = true;

                        // Created before the action switch and given the main replace animation at
                        // the end; some branches also create extra animation entities of their
                        // own.
                        var animationEntity = animationContext.CreateEntity();
                        // Stays None when the entity has no Action or its type matches no case.
                        var animationId = AnimationId.None;

                        if (entity.hasAction)
                        {
                            var actionComponent = entity.action;

                            switch (entity.action.type)
                            {
                                case ActionType.Bonus:
                                    animation = animationFactory.CreateBonusReplaceElement(targetView, sourceView);
                                    animationId = AnimationId.AddBonus;
                                    break;

                                case ActionType.CasketCrystalGenerate:
                                    // The action's entity id is read as the casket's id inside
                                    // CreateCasketCrystalAnimation.
                                    var (casketCrystalAnimation, casketCrystalAnimationId) = CreateCasketCrystalAnimation(animationFactory: animationFactory,
                                                                                                                          fieldView: fieldView,
                                                                                                                          newView: sourceView,
                                                                                                                          oldView: targetView,
                                                                                                                          gameContext: gameContext,
                                                                                                                          viewContext: viewContext,
                                                                                                                          animationContext: animationContext,
                                                                                                                          newElement: sourceEntity,
                                                                                                                          oldElement: targetEntity,
                                                                                                                          animationBuffer: casketActivateAnimationsBuffer,
                                                                                                                          casketEntityId: actionComponent.entityId);
                                    animation = casketCrystalAnimation;
                                    animationId = casketCrystalAnimationId;
                                    break;

                                case ActionType.SuperComboRainbowReplace:
                                    // Zero is the fallback start point when the super combo or its
                                    // source element cannot be resolved; each of these cases logs
                                    // a warning.
                                    var casketPosition = Position.zero;
                                    var replacedElementPosition = targetEntity.position.value;

                                    var superComboEntityId = actionComponent.entityId;
                                    var superComboEntity = gameContext.GetEntityWithId(superComboEntityId);
                                    if (superComboEntity != null && superComboEntity.hasSuperCombo)
                                    {
                                        // The super combo's sourceId names the element whose
                                        // position becomes the start point passed as
                                        // casketPosition.
                                        var sourceElementEntity = gameContext.GetEntityWithId(superComboEntity.superCombo.sourceId);
                                        if (sourceElementEntity != null && sourceElementEntity.hasPosition)
                                        {
                                            casketPosition = sourceElementEntity.position.value;
                                        }
                                        else
                                        {
                                            LogWarn($"Source element for replace by rainbow supercombo not found or has no position. Element: {sourceElementEntity}");
                                        }
                                    }
                                    else
                                    {
                                        LogWarn($"Supercombo that initiate replace element not found. Supercombo id: {superComboEntityId}");
                                    }

                                    animationId = AnimationId.SuperComboRainbowReplace;
                                    // The factory yields two animations. The one passed back
                                    // through out goes on the main animation entity below, and the
                                    // returned one runs on a separate entity with no static ids.
                                    var animationTmp = animationFactory.CreateRainbowComboReplaceElement(targetView, sourceView,
                                                                                                         casketPosition, replacedElementPosition,
                                                                                                         out animation, RAINBOW_SUPER_COMBO_REPLACE_DELAY);
                                    var animEntity = animationContext.CreateEntity();
                                    animEntity.AddAnimation(animationId, animationTmp, null, false, null);
                                    break;

                                case ActionType.AccumulativeBonusActivate:
                                    animationId = AnimationId.AccumulativeBonusElementReplace;
                                    // The target is not listed in the main animation's static ids.
                                    // Instead, a separate delay lasting the replace animation's
                                    // duration is registered with the target id as its static id.
                                    animation = animationFactory.CreateAccumulativeBonusReplaceElement(sourceView, targetView, out float animationDuration);
                                    isTargetElementDestroyed = false;

                                    var delay = animationFactory.CreateDelay(animationDuration);
                                    animEntity = animationContext.CreateEntity();
                                    animEntity.AddAnimation(animationId, delay, new[] { targetId }, true, null);
                                    break;

                                case ActionType.PassiveBoosterApply:
                                    animationId = AnimationId.PassiveBoosterElementReplace;

                                    // Only Bomb and Rainbow combos get a booster animation. Any
                                    // other combo type, or a bomb source without a position,
                                    // leaves the animation null and ends in the fallback below.
                                    var comboType = sourceEntity.GetComboType();
                                    if (comboType == ComboType.Bomb)
                                    {
                                        if (sourceEntity.hasPosition)
                                        {
                                            animation = animationFactory.CreateBoosterBombsReplaceElement(sourceView, targetView, sourceEntity.position.value);
                                        }
                                        else
                                        {
                                            LogWarn($"Entity for replace has no position. Entity: {sourceEntity}");
                                        }
                                    }
                                    else if (comboType == ComboType.Rainbow)
                                    {
                                        isTargetElementDestroyed = false;
                                        // For a rainbow, the source view entity is flagged to
                                        // update its view state and its id becomes a reactive
                                        // entity of the main animation. A second animation is also
                                        // created through CreateGameAnimation with the target id.
                                        viewSourceEntity.isUpdateGameElementViewStateIntent = true;
                                        createUpdateGameElementViewIntent = true;
                                        animation = _animationFactory.CreateBoosterRainbowReplaceElement(sourceView, targetView, out IAnimation addBonusAnimation);

                                        animationContext.CreateGameAnimation(animationId,
                                                                             addBonusAnimation,
                                                                             new[] { targetId });
                                    }

                                    break;
                            }
                        }

                        // Fallback for a missing action, an unmatched action type or a branch that
                        // produced nothing; the animation id may then be None.
                        if (animation == null)
                        {
                            LogWarn($"Replace animation for {entity} not found");

                            animation = animationFactory.CreateBonusReplaceElement(targetView, sourceView);
                        }

                        // For example, target 12 and source 7 give static ids {12, 7}, or just {7}
                        // when the target element is not destroyed by the replace.
                        int[] staticEntityIds = isTargetElementDestroyed ? new[] { targetId, sourceId } : new[] { sourceId };
                        // Null unless the rainbow booster branch set the flag.
                        int[] reactiveEntityIds = createUpdateGameElementViewIntent ? new[] { viewSourceEntity.id.value } : null;

                        animationEntity.AddAnimation(animationId, animation, staticEntityIds, true, null, reactiveEntityIds);
                    }
                    else
                    {
                        // Only one missing view is reported, and the target check comes first.
                        if (targetView == null)
                        {
                            LogWarn($"Target view with id {entity.target.entityId} not found");
                        }
                        else
                        {
                            LogWarn($"Source view with id {entity.source.entityId} not found");
                        }
                    }
                }
                else
                {
                    if (targetEntity == null)
                    {
                        LogWarn($"Target element with id {entity.target.entityId} not found");
                    }
                    else if (!targetEntity.hasPosition)
                    {
                        LogWarn($"Target element with id {entity.target.entityId} has not position");
                    }
                    else
                    {
                        LogWarn($"Source element with id {entity.source.entityId} not found");
                    }
                }
            }

            // Clearing here limits shared casket animations and crystal indices to a single batch;
            // the next Execute creates a fresh activate animation for each casket.
            casketActivateAnimationsBuffer.Clear();
        }

        /// <summary>
        /// Builds the crystal flight from a casket to the replaced element and returns it with the
        /// CasketCrystalReplace id. The first crystal from a casket in a batch creates the casket's
        /// activate animation, registers it on its own entity with the casket id, and stores it in
        /// the buffer. Later crystals from the same casket reuse that animation with a higher
        /// index.
        /// </summary>
        private (IAnimation animation, AnimationId animationId) CreateCasketCrystalAnimation(IGameplayAnimationFactory animationFactory,
                                                                                             IFieldView fieldView,
                                                                                             IGameObject newView,
                                                                                             IGameObject oldView,
                                                                                             GameContext gameContext,
                                                                                             ViewContext viewContext,
                                                                                             AnimationContext animationContext,
                                                                                             GameEntity newElement,
                                                                                             GameEntity oldElement,
                                                                                             Dictionary<int, (IGameplayAnimatedViewAnimation animation, int counter)> animationBuffer,
                                                                                             int casketEntityId)
        {
            var oldElementPos = oldElement.position.value;
            // Fallback casket point, used when the casket entity is missing or has no position; a
            // warning is logged in that case.
            var casketPos = new Position(0, -10);

            var casketEntity = gameContext.GetEntityWithId(casketEntityId);
            if (casketEntity != null && casketEntity.hasPosition)
            {
                casketPos = casketEntity.position.value;
            }
            else
            {
                LogWarn($"Casket with id {casketEntityId} not found or has no position: {casketEntity}");
            }

            (IGameplayAnimatedViewAnimation animation, int count) animationInfo = default;

            // The configured maximum is used only when the casket entity is missing; otherwise the
            // casket's own numCrystals replaces it.
            int numActivates = GameplaySettings.casketCrystals.max;
            // When the casket is missing, animationInfo stays default, so the factory receives a
            // null activate animation and index 0.
            if (casketEntity != null)
            {
                // A repeat hit stores count + 1 and uses it as the index. For example, the first
                // crystal gets index 0, the second 1, and the third 2.
                if (animationBuffer.TryGetValue(casketEntityId, out animationInfo))
                {
                    animationInfo = (animationInfo.animation, animationInfo.count + 1);
                    animationBuffer[casketEntityId] = animationInfo;
                }
                else
                {
                    // If the casket has no view or the factory returns null, nothing is buffered,
                    // so a later crystal from the same casket tries again and also gets index 0.
                    var casketView = casketEntity.GetView(viewContext);
                    if (casketView != null)
                    {
                        var casketActivateAnimation = animationFactory.CreateCasketActivate(casketView);
                        if (casketActivateAnimation != null)
                        {
                            // Index 0 marks the first crystal; the activate animation runs on its
                            // own entity with the casket as its static id.
                            animationInfo = (casketActivateAnimation, 0);
                            animationBuffer[casketEntityId] = animationInfo;
                            animationContext.CreateEntity().AddAnimation(AnimationId.Activate,
                                                                         animationInfo.animation,
                                                                         new[] { casketEntityId },
                                                                         true,
                                                                         null);
                        }
                    }
                }

                // Read for every found casket, so such an entity must carry a Casket component.
                numActivates = casketEntity.casket.numCrystals;
            }

            // Both points are converted to view space so the curve, start and end share the field
            // view's coordinates.
            var casketViewPoint = fieldView.FieldPointToView(casketPos);
            var startViewPoint = fieldView.FieldPointToView(oldElementPos);
            var templateProvider = _templateProvider;
            // The curve runs between the casket's view point and the replaced element's view
            // point, with its shape taken from the template provider.
            IBezierCurve curve = GameplayAnimationFactoryUtil.GetCasketReplaceCurve(templateProvider, casketViewPoint, startViewPoint);
            var curveEasing = templateProvider.GetCasketMoveEasing();

            // Passes the shared activate animation (possibly null), this crystal's index in the
            // batch and the casket's crystal total.
            return (animationFactory.CreateCasketCrystalReplaceElement(animationInfo.animation,
                                                                       oldView,
                                                                       newView,
                                                                       newElement,
                                                                       curve,
                                                                       curveEasing,
                                                                       casketViewPoint,
                                                                       startViewPoint,
                                                                       animationInfo.count,
                                                                       numActivates),
                    AnimationId.CasketCrystalReplace);
        }
    }
}
