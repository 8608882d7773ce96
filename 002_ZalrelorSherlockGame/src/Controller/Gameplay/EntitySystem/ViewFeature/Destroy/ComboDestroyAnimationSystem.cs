/*
 * A reactive system that builds destroy animations for activated, collected combo elements that
 * have a position and a created view. It excludes super combos and elements whose destroy
 * animation is locked. For each one it resolves the animated view through the view context and
 * registers the combo's own destroy animation, which locks the combo entity. It then branches by
 * kind. Rainbow combos raise the field-fall lock and delegate to the helper. Line combos schedule
 * distance-delayed destroys along the wave, then the line effect bounded by the block cells. All
 * other combos get a radial detonation effect and a radial explosion parameter entity. Affected
 * cells are read from a hit-intent group in the state context, matched by the combo's entity id.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using Entitas;
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

    public class ComboDestroyAnimationSystem : ReactiveSystemBase<GameEntity>, IComboDestroyAnimationSystem
    {
        /// <summary>
        /// Количество секунд для запуску следующего взрыва по пути распространения взрыва.
        /// </summary>
        private const float EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS = 0.0375f;

        /// <summary>
        /// Количество секунд начальной задержки запуска взрыва.
        /// </summary>
        private const float LINE_EXPLOSION_WAVE_START_DELAY_SECONDS = 0.01f;

        #region Fields

        /// <summary>
        /// Reused list that the hit-intent group fills for each line combo, so no new list is
        /// allocated per combo.
        /// </summary>
        private List<StateEntity> _intentBuffer;
        /// <summary>
        /// Reused list of wave-blocking cells for the current line combo; it is handed out through
        /// an out parameter and emptied again after the helper reads it.
        /// </summary>
        private List<Position> _blockPositionBuffer;
        /// <summary>
        /// State entities that have both HitIntent and Source; the source id tells which combo
        /// produced each intent.
        /// </summary>
        private IGroup<StateEntity> _hitIntentGroup;

        /// <summary>
        /// Игровой контекст.
        /// </summary>
        private GameContext _gameContext;

        /// <summary>
        /// Контекст состояния.
        /// </summary>
        private StateContext _stateContext;

        /// <summary>
        /// Фабрика анимаций взрывов.
        /// </summary>
        private IGameplayAnimationFactory _animationFactory;

        /// <summary>
        /// Контекст анимации.
        /// </summary>
        private AnimationContext _animationContext;

        /// <summary>
        /// Контекст представления.
        /// </summary>
        private ViewContext _viewContext;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor call throws on a null gameContext before the body runs, so the
        /// other checks only see the remaining arguments.
        /// </summary>
        public ComboDestroyAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext
        )
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            this._animationFactory = animationFactory;
            this._gameContext = gameContext;
            this._stateContext = stateContext;
            this._animationContext = animationContext;
            this._viewContext = viewContext;

            this._intentBuffer = new List<StateEntity>();
            this._blockPositionBuffer = new List<Position>();

            // The group is created once here and shared with the rainbow helper through a
            // parameter.
            this._hitIntentGroup = stateContext.GetGroup(
                StateMatcher.AllOf(
                    StateMatcher.HitIntent
                    , StateMatcher.Source
                )
            );
        }

        #endregion

        /// <summary>
        /// Collects game entities once they have every listed component and neither excluded one.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(
                GameMatcher.AllOf(
                    GameMatcher.ComboActivate
                    , GameMatcher.Collected
                    , GameMatcher.Position
                    , GameMatcher.ViewElement
                ).NoneOf(
                    GameMatcher.SuperCombo
                    , GameMatcher.DestroyAnimationLocked
                )
            );
        }

        /// <summary>
        /// Rechecks the trigger conditions, because an entity can change between being collected
        /// and executed. It also requires viewElement.isCreated, which the matcher cannot express.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            return entity.isComboActivate && entity.isCollected && entity.hasPosition && entity.hasViewElement &&
                   entity.viewElement.isCreated
                   && !entity.hasSuperCombo && !entity.isDestroyAnimationLocked;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var viewContext = this._viewContext;

            var count = entities.Count;
            for (var ei = 0; ei < count; ei++)
            {
                var entity = entities[ei];
                var viewEntity = entity.GetViewEntity(viewContext);
                var elementView = viewEntity.GetView();
                // The null-conditional makes animatedView null when the view object is missing, so
                // the single check below covers every lookup step.
                var animatedView = elementView?.GetComponent<IGameplayAnimatedView>();
                if (viewEntity == null || elementView == null || animatedView == null)
                {
                    // A combo without a usable view is logged and skipped; the rest of the batch
                    // still gets animations.
                    this.LogWarn($"View for combo {{{entity}}} not found");
                    continue;
                }

                this.CreateDestroyAnimationForComboEntity(entity, elementView, animatedView);
            }
        }

        /// <summary>
        /// Registers the combo's own destroy animation first, then adds the animations for the
        /// cells it affects according to the combo kind. Rainbow is checked before line, so a
        /// rainbow combo never takes the line branch.
        /// </summary>
        private void CreateDestroyAnimationForComboEntity(
            GameEntity gameEntity, IGameObject elementView, IGameplayAnimatedView animatedView)
        {
            var gameContext = this._gameContext;
            var hitIntentGroup = this._hitIntentGroup;
            var animationContext = this._animationContext;
            var animationFactory = this._animationFactory;

            var entityId = gameEntity.GetId();
            var comboType = gameEntity.GetComboType();
            var destroyAnimation
                = animationFactory.CreateComboDestroy(elementView, animatedView, comboType);

            var animationsEntity = animationContext.CreateEntity();
            // Locking the combo's own id keeps it tied to this destroy animation.
            animationsEntity.AddAnimation(
                AnimationId.ComboDestroy
                , destroyAnimation
                , gameIdsForLock: new[] { entityId }
            );

            if (gameEntity.isRainbowCombo)
            {
                // The flag is only set here, never cleared, and it is raised before the rainbow
                // animations are created.
                this._stateContext.isAnimationFieldFallLock = true;
                ComboDestroyAnimationHelper.CreateRainbowAffectedElementAnimations(gameContext, animationContext,
                                                                                   hitIntentGroup,
                                                                                   animationFactory, gameEntity.position.value, entityId
                );
            }
            else if (gameEntity.hasLineCombo)
            {
                // Fills _blockPositionBuffer with the positions of wave-blocking cells and returns
                // it as blockPositions for the helper call below.
                this.CreateLineAffectedElementAnimations(gameContext, animationContext, hitIntentGroup
                    , animationFactory, animatedView,
                                                         gameEntity.position.value, entityId, out var blockPositions
                );
                var position = gameEntity.position.value;

                // A null delay animation is passed, and the helper's defaults apply for waiting on
                // the combo destroy event, sorting and sound.
                ComboDestroyAnimationHelper.CreateLineComboAnimation(animationFactory
                                                                    , animationContext
                                                                    , animatedView
                                                                    , null
                                                                    , position, blockPositions
                                                                    , gameEntity.lineCombo.effectAxis, new[] { entityId }
                );
                // Clears the shared buffer once the helper has consumed it, so the next line combo
                // starts empty.
                blockPositions.Clear();
            }
            else
            {
                // The radial effect is built from the combo's destroy animation, and the combo's
                // position is passed to the factory with it.
                this.CreateAnimation(
                    this._animationFactory.CreateRadialDetonationEffect(destroyAnimation, gameEntity.position.value)
                );

                // This entity carries radial explosion parameters (destroy animation, combo id,
                // position) rather than an animation.
                animationContext.CreateEntity()
                                .AddRadialExplosionAnimationParam(destroyAnimation, entityId,
                                                                  gameEntity.position.value
                                );
            }
        }

        /// <summary>
        /// Registers an animation under ComboDestroy with no lock ids or dependencies.
        /// </summary>
        private void CreateAnimation(
            IAnimation animation)
        {
            var animationsEntity = this._animationContext.CreateEntity();
            animationsEntity.AddAnimation(
                AnimationId.ComboDestroy,
                animation
            );
        }

        /// <summary>
        /// Schedules a delayed destroy on the combo's view for every live element hit by this
        /// combo, with later delays for cells farther away. Cells whose intent is flagged as a wave
        /// block are also collected into the returned list.
        /// </summary>
        private void CreateLineAffectedElementAnimations(
            [NotNull] GameContext gameContext
            , [NotNull] AnimationContext animationContext
            , [NotNull] IGroup<StateEntity> hitIntentGroup
            , [NotNull] IGameplayAnimationFactory animationFactory
            , [NotNull] IGameplayAnimatedView animatedView
            , Position comboPosition
            , int comboEntityId
            , out List<Position> blockPositions
        )
        {
            var intentBuffer = this._intentBuffer;
            var entities = hitIntentGroup.GetEntities(intentBuffer);

            // blockPositions aliases the field buffer, and it is cleared first so cells from an
            // earlier combo never leak in.
            blockPositions = this._blockPositionBuffer;
            blockPositions.Clear();

            var count = entities.Count;
            for (int i = 0; i < count; i++)
            {
                var entity = entities[i];
                if (entity.source.entityId != comboEntityId)
                {
                    continue;
                }

                var elementPosition = entity.hitIntent.position;
                var elementEntity = gameContext.GetMainLayerElementAtPos(elementPosition);
                if (elementEntity == null || !elementEntity.isEnabled || elementEntity.isCollected ||
                    elementEntity.isDestroyed)
                {
                    continue;
                }

                // Example: an element at distance 4 gets 0.01 + 4 × 0.0375 = 0.16 seconds, and
                // each extra unit adds 0.0375.
                var distance = elementEntity.position.value.Distance(comboPosition);
                var frameOffset
                    = LINE_EXPLOSION_WAVE_START_DELAY_SECONDS + distance * EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS;

                // The delay is created on the combo's animated view with the DESTROYED event id
                // and the computed offset.
                var destroyAnimation = animationFactory.CreateDelay(animatedView, AnimationEventId.DESTROYED, frameOffset);

                var animationsEntity = animationContext.CreateEntity();
                // The wave animation locks the affected element and lists the intent entity as an
                // empty dependency.
                animationsEntity.AddAnimation(
                    AnimationId.ExplosiveWave,
                    destroyAnimation
                    , gameIdsForLock: new[] { elementEntity.GetId() }
                    , emptyDependency: new[] { entity.GetId() }
                );

                // Blocking cells still get their own destroy animation above; the flag only
                // decides whether the cell also bounds the line effect.
                if (!entity.isExplosiveWaveBlock)
                {
                    continue;
                }

                blockPositions.Add(elementPosition);
            }
        }
    }
}
