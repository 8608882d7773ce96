/*
 * Queues the destruction visuals for super combos that are collected and activated and that have
 * no DestroyAnimationLocked flag. For each such combo entity, Execute resolves the source
 * element's animated view and position and looks up the matching Explode action in the state
 * context. If an Explode action is found, it schedules a delayed animation for every hit element,
 * timed either by row for whole-field explosions or by distance and radius otherwise.
 * CreateDestroyAnimation then adds the effect for the combo type: a rainbow flash, line sweeps
 * with a delayed vertical pass and a secondary radial explosion, or a radial detonation for bomb
 * and dynamite pairs. Per-element animations come from hit-intent state entities whose source
 * entityId equals the combo entity id, so those hit intents must exist before this system runs.
 * The helpers share reusable list buffers and clear them after use, and the block positions
 * collected by the line pass are handed to the line sweep animations.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

    /// <summary>
    /// Анимация уничтожения элементов при срабатывании суперкомбо.
    /// </summary>
    public class SuperComboDestroyAnimationSystem : ReactiveSystemBase<GameEntity>, ISuperComboDestroyAnimationSystem
    {
        /// <summary>
        /// Default delay before a hit element's RadialExplosion animation, used when no wave timing
        /// applies.
        /// </summary>
        const float DESTROY_ANIMATION_DELAY_TIME_SECONDS = 0.2f;
        /// <summary>
        /// Seconds per unit of distance from the combo centre; for example, an element at distance
        /// 2 outside a limited radius waits (2+1)*0.0375 = 0.1125 s, and in a line combo a distance
        /// of 4 adds 4*0.0375 = 0.15 s.
        /// </summary>
        const float EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS = 0.0375f;
        /// <summary>
        /// Fixed offset added to every element delay in a line combo, on top of the distance term.
        /// </summary>
        const float LINE_EXPLOSION_WAVE_START_DELAY_SECONDS = 0.01f;
        /// <summary>
        /// Seconds per row in whole-field explosions: an element in row y waits (y+1)*0.0375, so
        /// row 0 starts at 0.0375 s and row 3 at 0.15 s.
        /// </summary>
        const float WHOLE_FIELD_EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS = 0.0375f;
        /// <summary>
        /// Delay before the vertical pass of LineBomb and LineDynamite; elements in the central
        /// columns get the same extra delay so their hits line up with that pass.
        /// </summary>
        const float LINE_BOMB_DYNAMITE_VERTICAL_FLY_DELAY_SECONDS = 0.23f;
        /// <summary>
        /// Delay carried by the secondary radial explosion parameter entity in LineBomb and
        /// LineDynamite.
        /// </summary>
        const float LINE_BOMB_DYNAMITE_VERTICAL_DETONATION_DELAY_SECONDS = 0.1f;

        private GameContext _gameContext;
        private StateContext _stateContext;
        private AnimationContext _animationContext;
        private ViewContext _viewContext;
        private IGameplayAnimationFactory _animationFactory;

        /// <summary>
        /// Reusable list that the hit-intent group fills; each affected-element helper clears it
        /// when done, so those helpers must not run nested.
        /// </summary>
        private List<StateEntity> _hitIntentBuffer;
        private IGroup<StateEntity> _hitIntentGroup;
        /// <summary>
        /// Reusable list that GetExplode fills from the explode group.
        /// </summary>
        private List<StateEntity> _explodeBuffer;
        private IGroup<StateEntity> _explodeGroup;
        /// <summary>
        /// Shared storage handed out as the blockPositions out parameter; its contents are valid
        /// only until the next line helper call or the Clear at the end of the line branch.
        /// </summary>
        private List<Position> _blockPositionBuffer;

        /// <summary>
        /// Every dependency is null-checked; gameContext is checked inside the base call because
        /// the reactive base collects from that context.
        /// </summary>
        public SuperComboDestroyAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] ViewContext viewContext) : base(gameContext ?? throw new System.ArgumentNullException(nameof(gameContext)))
        {
            _animationFactory = animationFactory ?? throw new System.ArgumentNullException(nameof(animationFactory));
            _gameContext = gameContext;
            _stateContext = stateContext ?? throw new System.ArgumentNullException(nameof(stateContext));
            _animationContext = animationContext ?? throw new System.ArgumentNullException(nameof(animationContext));
            _viewContext = viewContext ?? throw new System.ArgumentNullException(nameof(viewContext));
            _hitIntentBuffer = new List<StateEntity>();
            _explodeBuffer = new List<StateEntity>();

            _blockPositionBuffer = new List<Position>();

            // Hit intents that carry a Source component; the helpers keep only those whose source
            // entityId equals the combo entity id.
            _hitIntentGroup = stateContext.GetGroup(StateMatcher.AllOf(StateMatcher.HitIntent, StateMatcher.Source));
            // Action entities with an Explode component, narrowed by ActionTypeMatcher to
            // ActionType.Explode.
            _explodeGroup = stateContext.GetGroup(new ActionTypeMatcher(ActionType.Explode, StateMatcher.AllOf(StateMatcher.Action, StateMatcher.Explode)));
        }

        /// <summary>
        /// Collects game entities that match super combo, activated and collected, and that lack
        /// DestroyAnimationLocked.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.SuperCombo, GameMatcher.SuperComboActivate, GameMatcher.Collected)
                .NoneOf(GameMatcher.DestroyAnimationLocked));
        }

        /// <summary>
        /// Checks the same conditions again at execution time, because the entity can change after
        /// it was collected.
        /// </summary>
        protected override bool Filter(GameEntity entity)
        {
            // Для команды на сбор обрабатываем только если суперкомбо активировано
            return entity.hasSuperCombo && entity.isSuperComboActivate && entity.isCollected && !entity.isDestroyAnimationLocked;
        }

        /// <summary>
        /// Processes each collected combo on its own; a missing source, view or position logs an
        /// error and skips only that combo.
        /// </summary>
        protected override void Execute(List<GameEntity> entities)
        {
            var gameContext = _gameContext;
            var viewContext = _viewContext;
            var animationContext = _animationContext;
            var animationFactory = _animationFactory;
            var explodeGroup = _explodeGroup;
            var explodeBuffer = _explodeBuffer;
            var hitIntentGroup = _hitIntentGroup;

            for (int i = 0, l = entities.Count; i < l; i++)
            {
                GameEntity entity = entities[i];
                SuperComboComponent superCombo = entity.superCombo;
                var entityId = entity.GetId();

                // The combo's source element is found by superCombo.sourceId.
                GameEntity sourceEntity = gameContext.GetEntityWithId(superCombo.sourceId);
                if (sourceEntity != null)
                {
                    // A null-conditional chain, so a missing view entity, view or
                    // IGameplayAnimatedView component all end in the error branch.
                    var animatedView = sourceEntity.GetViewEntity(viewContext)?.GetView()
                        ?.GetComponent<IGameplayAnimatedView>();

                    if (animatedView != null)
                    {
                        if (sourceEntity.hasPosition)
                        {
                            Position position = sourceEntity.position.value;

                            // With no Explode action for this combo, per-element animations are
                            // skipped, but the combo's own destroy animation is still created.
                            ExplodeComponent explode = GetExplode(explodeGroup, explodeBuffer, entityId);
                            if (explode != null)
                            {
                                // A whole-field explosion uses row-staggered timing instead of the
                                // distance and radius timing.
                                if (explode.wholeField)
                                {
                                    CreateSuperComboWholeFieldAffectedElementAnimations(gameContext, animationContext,
                                        hitIntentGroup, animationFactory, entityId);

                                }
                                else
                                {
                                    CreateSuperComboAffectedElementAnimations(gameContext, animationContext,
                                        hitIntentGroup, animationFactory, explode, position, entityId);
                                }
                            }

                            CreateDestroyAnimation(entity, animatedView);
                        }
                        else
                        {
                            LogError("Source element has no position.");
                        }
                    }
                    else
                    {
                        LogError("Correct view for source of super combo not found. Source: " + sourceEntity);
                    }
                }
                else
                {
                    LogError("Source element not found.");
                }
            }
        }

        /// <summary>
        /// Scans the explode actions for the first one whose action.entityId equals the combo
        /// entity id and returns its Explode component, or null if none matches.
        /// </summary>
        [CanBeNull]
        private ExplodeComponent GetExplode([NotNull] IGroup<StateEntity> explodeGroup,
            [NotNull] List<StateEntity> buffer, int comboEntityId)
        {
            var entities = explodeGroup.GetEntities(buffer);
            for (int i = entities.Count, j = 0; j < i; j++)
            {
                var actioninEntity = entities[j];
                if (actioninEntity.action.entityId == comboEntityId)
                {
                    return actioninEntity.explode;
                }
            }

            buffer.Clear();
            return null;
        }

        /// <summary>
        /// Chooses the visual effect from superComboType and locks each effect to the combo entity
        /// id. It expects the source entity and its position to exist, which Execute checks before
        /// calling.
        /// </summary>
        private void CreateDestroyAnimation(GameEntity superComboEntity, IGameplayAnimatedView animatedView)
        {
            var gameContext = _gameContext;
            var hitIntentGroup = _hitIntentGroup;
            var animationContext = _animationContext;
            var animationFactory = _animationFactory;
            var stateContext = _stateContext;

            int comboEntityId = superComboEntity.GetId();
            var superCombo = superComboEntity.superCombo;
            var comboType = superCombo.superComboType;

            GameEntity source = gameContext.GetEntityWithId(superCombo.sourceId);

            // One-element lock list holding the combo entity id, passed to every effect created
            // here.
            int[] gameIdsForLock = new int[] { comboEntityId };

            var position = source.position.value;

            // Суперкомбо с радугой
            if (IsRainbowSuperCombo(comboType))
            {
                // Rainbow combos set isAnimationFieldFallLock on the state context before their
                // animations are queued.
                stateContext.isAnimationFieldFallLock = true;

                // Only RainbowRainbow creates per-element rainbow animations here; the other
                // rainbow types get the flash alone.
                bool skipRainbow = comboType != SuperComboType.RainbowRainbow;
                CreateAnimation(animationFactory.CreateRainbowSuperComboFlash(position), gameIdsForLock);

                if (!skipRainbow)
                {
                    ComboDestroyAnimationHelper.CreateRainbowAffectedElementAnimations(
                        gameContext,
                        animationContext,
                        hitIntentGroup,
                        animationFactory,
                        position,
                        comboEntityId
                    );
                }
            }
            else if (comboType == SuperComboType.LineBomb || comboType == SuperComboType.LineDynamite || comboType == SuperComboType.LineLine)
            {
                // Line combos first schedule per-element waves and collect block positions, and
                // the sweep animations below then receive those positions.
                CreateLineAffectedElementAnimations(gameContext, animationContext, hitIntentGroup, animationFactory,
                    position, comboEntityId, comboType, out var blockPositions);

                if (comboType == SuperComboType.LineLine)
                {
                    // LineLine draws one horizontal and one vertical sweep through the centre with
                    // the same block positions; only the horizontal sweep carries the apply sound.
                    ComboDestroyAnimationHelper.CreateLineComboAnimation(animationFactory, animationContext, animatedView,
                        null, position, blockPositions, Axis2D.Horizontal, gameIdsForLock, false, null, null,
                        SoundEffect.SuperComboLineLineApply);
                    ComboDestroyAnimationHelper.CreateLineComboAnimation(animationFactory, animationContext, animatedView,
                        null, position, blockPositions, Axis2D.Vertical, gameIdsForLock, false);
                }
                else if (comboType == SuperComboType.LineBomb
                    || comboType == SuperComboType.LineDynamite) // LineBomb или LineDynamite
                {
                    // Направление - Горизонтальное
                    var thickness = comboType == SuperComboType.LineBomb ? 3 : 3;
                    // Selects the apply sound for the combo type, which plays only with the first
                    // (horizontal) band.
                    var sound = comboType == SuperComboType.LineDynamite ? SoundEffect.SuperComboLineDynamiteApply : SoundEffect.SuperComboLineBombApply;
                    // Horizontal band with no delay animation, so it starts at once.
                    CreateLineSuperComboAnimation(animationFactory, animationContext, null,
                        animatedView, position, blockPositions, Axis2D.Horizontal, gameIdsForLock, thickness, sound);

                    // Далее - Вертикальное

                    // Создаем отложенную анимацию
                    IAnimation delayAnimation =
                        animationFactory.CreateDelay(LINE_BOMB_DYNAMITE_VERTICAL_FLY_DELAY_SECONDS);
                    // The vertical-pass delay is registered as its own animation entity with
                    // AnimationId.None and is also handed to the vertical band as its delay
                    // animation.
                    var animationParamEntity = animationContext.CreateEntity();
                    animationParamEntity.AddAnimation(AnimationId.None, delayAnimation);

                    CreateLineSuperComboAnimation(animationFactory, animationContext, delayAnimation,
                        animatedView,
                        position, blockPositions, Axis2D.Vertical, gameIdsForLock, thickness);

                    // Вторичный взрыв для бомбы и динамита по вертикале
                    var radialExplosionDelay = animationFactory.CreateDelay(LINE_BOMB_DYNAMITE_VERTICAL_DETONATION_DELAY_SECONDS);
                    // A second, shorter delay is registered the same way for the secondary
                    // explosion along the vertical.
                    var animationParamEntity2 = animationContext.CreateEntity();
                    animationParamEntity2.AddAnimation(AnimationId.None, radialExplosionDelay);
                    // A separate entity carries that delay, the combo id and the centre position
                    // as radial explosion parameters.
                    var radialExplosionEntity = animationContext.CreateEntity();
                    radialExplosionEntity.AddRadialExplosionAnimationParam(radialExplosionDelay, comboEntityId, position);
                }

                // Both sweep passes have used the shared block list by now, so it is emptied for
                // the next combo.
                blockPositions.Clear();
            }
            else
            {
                // The other types map to an animation id and a sound; a type not listed keeps
                // AnimationId.None, and no effect is created for it.
                AnimationId animationId = AnimationId.None;
                SoundEffect soundEffect = SoundEffect.None;
                switch (comboType)
                {
                    case SuperComboType.BombBomb:
                        animationId = AnimationId.BombBomb;
                        soundEffect = SoundEffect.DynamiteComboApply;
                        break;
                    case SuperComboType.BombDynamite:
                        animationId = AnimationId.BombDynamite;
                        soundEffect = SoundEffect.DynamiteComboApply;
                        break;
                    case SuperComboType.DynamiteDynamite:
                        animationId = AnimationId.DynamiteDynamite;
                        soundEffect = SoundEffect.SuperComboDynamiteDynamiteApply;
                        break;
                }

                if (animationId != AnimationId.None)
                {
                    CreateAnimation(animationFactory
                        .CreateSuperComboRadialDetonationEffect(position, animationId, soundEffect), gameIdsForLock);
                }
            }
        }

        /// <summary>
        /// True for the four rainbow pair types: RainbowBomb, RainbowDynamite, RainbowLine and
        /// RainbowRainbow.
        /// </summary>
        private bool IsRainbowSuperCombo(SuperComboType superComboType)
        {
            return superComboType == SuperComboType.RainbowBomb || superComboType == SuperComboType.RainbowDynamite
                                                                || superComboType == SuperComboType.RainbowLine || superComboType == SuperComboType.RainbowRainbow;
        }

        /// <summary>
        /// Wraps the animation in a new animation entity with AnimationId.ComboDestroy and the
        /// optional lock ids.
        /// </summary>
        private void CreateAnimation(IAnimation animation, [CanBeNull] int[] gameIdsForLock = null)
        {
            _animationContext.CreateEntity().AddAnimation(AnimationId.ComboDestroy, animation, gameIdsForLock);
        }

        /// <summary>
        /// For each hit intent from this combo whose main-layer element is still enabled, not
        /// collected and not destroyed, creates a delayed animation entity locked to that element
        /// and referencing the hit intent id.
        /// </summary>
        private void CreateSuperComboAffectedElementAnimations([NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IGroup<StateEntity> hitIntentGroup,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] ExplodeComponent explode,
            Position comboPosition,
            int comboEntityId)
        {
            List<StateEntity> hitIntentGroupEntities = hitIntentGroup.GetEntities(_hitIntentBuffer);
            for (int i = 0, count = hitIntentGroupEntities.Count; i < count; i++)
            {
                var hitIntentEntity = hitIntentGroupEntities[i];
                if (hitIntentEntity.source.entityId == comboEntityId)
                {
                    Position hitIntentPosition = hitIntentEntity.hitIntent.position;
                    GameEntity hitGameEntity = gameContext.GetMainLayerElementAtPos(hitIntentPosition);
                    // Для всех сущностей, которые была зафиксированы для попадания проверяем возможность
                    // разрушить (нужно проверять, т.к, например, за один проход обработки на одно попадание
                    // уже могло прийти два и больше обработчиков

                    if (hitGameEntity != null && hitGameEntity.isEnabled && !hitGameEntity.isCollected
                        && !hitGameEntity.isDestroyed)
                    {
                        // Default timing: a RadialExplosion after a fixed 0.2 s.
                        float delay = DESTROY_ANIMATION_DELAY_TIME_SECONDS;
                        AnimationId animationId = AnimationId.RadialExplosion;

                        // Если приходит значание explode.thickness больше 0, это означает, что это взрыв не на всю ширину/высоту, а ограниченый в радиусе
                        if (explode.thickness > 0 && explode.radius > 0)
                        {
                            if (!hitGameEntity.position.value.IsInsideCircle(comboPosition, explode.radius))
                            {
                                // Если позиция попадает в радиус, то значит что это спящий элемент, который уже не было возможности разрзрушить
                                // и его нет смысла показывать, т.к. он не реагирует.
                                // А вот если условие не срабатывает, то это говорит о том, что этот элемент реагирует на взрыв.
                                // Для в таком случае, требуется пустить дополнительную световую волну.
                                delay = (hitGameEntity.position.value.Distance(comboPosition) + 1) * EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS;
                                animationId = AnimationId.ExplosiveWave;
                            }
                        }

                        IAnimation animation = animationFactory.CreateDelay(delay);

                        animationContext.CreateEntity().AddAnimation(
                            animationId,
                            animation,
                            new[] { hitGameEntity.GetId() },
                            true,
                            new[] { hitIntentEntity.GetId() });
                    }
                }
            }

            // Empties the shared hit-intent buffer once all intents have been handled.
            _hitIntentBuffer.Clear();
        }

        /// <summary>
        /// Same filtering as the radius helper, but the delay depends only on the element's row,
        /// and the animation id is always WholeFieldExplosion.
        /// </summary>
        private void CreateSuperComboWholeFieldAffectedElementAnimations([NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IGroup<StateEntity> hitIntentGroup,
            [NotNull] IGameplayAnimationFactory animationFactory,
            int comboEntityId)
        {
            List<StateEntity> hitIntentGroupEntities = hitIntentGroup.GetEntities(_hitIntentBuffer);
            for (int i = 0, count = hitIntentGroupEntities.Count; i < count; i++)
            {
                var hitIntentEntity = hitIntentGroupEntities[i];
                if (hitIntentEntity.source.entityId == comboEntityId)
                {
                    Position hitIntentPosition = hitIntentEntity.hitIntent.position;
                    GameEntity hitGameEntity = gameContext.GetMainLayerElementAtPos(hitIntentPosition);
                    // Для всех сущностей, которые была зафиксированы для попадания проверяем возможность
                    // разрушить (нужно проверять, т.к, например, за один проход обработки на одно попадание
                    // уже могло прийти два и больше обработчиков

                    if (hitGameEntity != null && hitGameEntity.isEnabled && !hitGameEntity.isCollected
                        && !hitGameEntity.isDestroyed)
                    {
                        // For example, an element in row 5 waits (5+1)*0.0375 = 0.225 s, so the
                        // explosion spreads row by row.
                        var delay = (hitGameEntity.position.value.y + 1) * WHOLE_FIELD_EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS;
                        IAnimation animation = animationFactory.CreateDelay(delay);

                        animationContext.CreateEntity().AddAnimation(
                            AnimationId.WholeFieldExplosion,
                            animation,
                            new[] { hitGameEntity.GetId() },
                            true,
                            new[] { hitIntentEntity.GetId() });
                    }
                }
            }

            _hitIntentBuffer.Clear();
        }

        /// <summary>
        /// Gives every live hit element of this combo an ExplosiveWave delayed by its distance from
        /// the centre. It also records the positions of hit intents marked ExplosiveWaveBlock in
        /// the shared buffer, which is returned through blockPositions.
        /// </summary>
        private void CreateLineAffectedElementAnimations([NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext,
            [NotNull] IGroup<StateEntity> hitIntentGroup,
            [NotNull] IGameplayAnimationFactory animationFactory,
            Position comboPosition,
            int comboEntityId,
            SuperComboType superComboType,
            out List<Position> blockPositions)
        {
            List<StateEntity> hitIntentGroupEntities = hitIntentGroup.GetEntities(_hitIntentBuffer);

            // Делаем проверки на все позиции, и если есть блок, который не может лопнуть, то световую волну
            // до него не пускаем.

            blockPositions = _blockPositionBuffer;
            // Cleared before filling, so positions from an earlier combo do not carry over.
            blockPositions.Clear();
            for (int i = 0, count = hitIntentGroupEntities.Count; i < count; i++)
            {
                var hitIntentEntity = hitIntentGroupEntities[i];
                if (hitIntentEntity.source.entityId == comboEntityId)
                {
                    Position hitIntentPosition = hitIntentEntity.hitIntent.position;
                    GameEntity hitGameEntity = gameContext.GetMainLayerElementAtPos(hitIntentPosition);
                    // Для всех сущностей, которые была зафиксированы для попадания проверяем возможность
                    // разрушить (нужно проверять, т.к, например, за один проход обработки на одно попадание
                    // уже могло прийти два и больше обработчиков

                    if (hitGameEntity != null && hitGameEntity.isEnabled && !hitGameEntity.isCollected
                        && !hitGameEntity.isDestroyed)
                    {
                        // Если это взрывчатка, то полосы не должно быть,
                        // пока взрывчатка не долетит до места назначения.

                        var destPosition = hitGameEntity.position.value;

                        // Дистанция от центра
                        float delta = destPosition.Distance(comboPosition);
                        float delay = 0;

                        // For LineBomb and LineDynamite, elements in the central columns wait for
                        // the vertical pass. With thickness 3, the integer division 3/2 gives 1,
                        // so columns x-1 through x+1 get an extra 0.23 s.
                        if (superComboType == SuperComboType.LineBomb
                            || superComboType == SuperComboType.LineDynamite) // LineBomb или LineDynamite
                        {
                            var thickness = superComboType == SuperComboType.LineBomb ? 3 : 3;

                            // Значит в той же колонке.
                            // Не через Mathf.Abs т.к. достаточно целочисленного решения
                            if (System.Math.Abs(comboPosition.x - destPosition.x) <= thickness / 2)
                            {
                                delay = LINE_BOMB_DYNAMITE_VERTICAL_FLY_DELAY_SECONDS;
                            }
                        }

                        // For example, a central-column element at distance 4 waits 0.23 + 0.01 +
                        // 4*0.0375 = 0.39 s; outside those columns, the same distance gives 0.16
                        // s.
                        var animationDelay = delay + LINE_EXPLOSION_WAVE_START_DELAY_SECONDS +
                                             delta * EXPLOSION_WAVE_ACTIVATE_TIME_SECONDS;
                        IAnimation animation = animationFactory.CreateDelay(animationDelay);

                        animationContext.CreateEntity().AddAnimation(
                            AnimationId.ExplosiveWave,
                            animation,
                            new[] { hitGameEntity.GetId() },
                            true,
                            new[] { hitIntentEntity.GetId() });

                        // A block is recorded only when its element passed the live-element check
                        // above.
                        if (hitIntentEntity.isExplosiveWaveBlock)
                        {
                            blockPositions.Add(hitIntentPosition);
                        }
                    }
                }
            }

            _hitIntentBuffer.Clear();
        }

        /// <summary>
        /// Draws a band of parallel lines along effectAxis, all at speed 7. First come mirrored
        /// pairs of lines for offsets i from -thickness/2 to -1, then the centre line, which alone
        /// carries the sound. A horizontal axis shifts the lines in y and a vertical axis shifts
        /// them in x; for example, thickness 3 gives lines at offsets -1 and +1, then 0.
        /// </summary>
        private void CreateLineSuperComboAnimation(IGameplayAnimationFactory animationFactory,
            AnimationContext animationContext,
            IAnimation delayAnimation,
            IGameplayAnimatedView animatedView,
            Position position,
            List<Position> blockPositions,
            Axis2D effectAxis,
            int[] superComboEntityIds,
            int thickness,
            SoundEffect soundEffect = SoundEffect.None)
        {
            int x = position.x;
            int y = position.y;
            int horizontalDelta = 1;
            int verticalDelta = 0;

            if (effectAxis == Axis2D.Vertical)
            {
                horizontalDelta = 0;
                verticalDelta = 1;
            }

            // Speed is passed to the helper as a nullable int, and every line in the band gets the
            // same value.
            int? speed = 7;
            for (int i = -thickness / 2; i < 0; i++)
            {
                var verticalOffset = verticalDelta * i;
                var horizontalOffset = horizontalDelta * i;

                ComboDestroyAnimationHelper.CreateLineComboAnimation(animationFactory, animationContext,
                    animatedView,
                    delayAnimation,
                    new Position(x + verticalOffset, y + horizontalOffset),
                    blockPositions, effectAxis, superComboEntityIds, false, null, speed);

                ComboDestroyAnimationHelper.CreateLineComboAnimation(animationFactory, animationContext,
                    animatedView,
                    delayAnimation,
                    new Position(x + verticalOffset * -1, y + horizontalOffset * -1),
                    blockPositions, effectAxis, superComboEntityIds, false, null, speed);
            }

            ComboDestroyAnimationHelper.CreateLineComboAnimation(animationFactory, animationContext,
                animatedView,
                delayAnimation,
                new Position(x, y),
                blockPositions, effectAxis, superComboEntityIds, false, null, speed, soundEffect);
        }
    }
}
