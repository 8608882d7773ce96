/*
 * Schedules radial explosion animations, staggered from a center cell outward. It reacts to state
 * entities carrying either a radial hit with a source, or an explode with a positive radius and an
 * action that points to a super combo. From either kind it works out a center, a radius and a
 * source id. Every cell in that radius gets a slot effect. Cells holding a live element also get
 * an element animation, linked to the HitIntent entity for that source and cell. An optional base
 * delay comes from a RadialExplosionAnimationParam entity keyed by the source id. That entity is
 * marked destroyed once it is used, and Cleanup destroys any that were not consumed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

    public class RadialExplosionAnimationSystem : ReactiveSystemBase<StateEntity>, IRadialExplosionAnimationSystem
    {
        /// <summary>
        /// A radius below 3 uses the small step of 0.08334 s per ring, and a radius of 3 or more
        /// uses 0.125 s.
        /// </summary>
        private const int RADIAL_EXPLOSION_WAVE_RADIUS_CELLS = 3;
        private const float RADIAL_EXPLOSION_SMALL_WAVE_STEP_TIME_SECONDS = 0.08334f;
        private const float RADIAL_EXPLOSION_BIG_WAVE_STEP_TIME_SECONDS = 0.125f;

        private GameContext _gameContext;
        private AnimationContext _animationContext;
        private IGameplayAnimationFactory _animationFactory;

        /// <summary>
        /// Destroyed param entities are excluded here, so Cleanup only reaches params that no
        /// explosion consumed.
        /// </summary>
        private IGroup<AnimationEntity> _radialExplosionParamGroup;
        private List<AnimationEntity> _buffer;

        private IGroup<StateEntity> _hitIntentGroup;
        private List<StateEntity> _hitIntentBuffer;

        private List<Position> _positionBuffer;

        public RadialExplosionAnimationSystem(
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext) : base(
                stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (animationFactory == null)
                throw new ArgumentNullException(nameof(animationFactory));

            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            if (animationContext == null)
                throw new ArgumentNullException(nameof(animationContext));

            _gameContext = gameContext;
            _animationContext = animationContext;
            _animationFactory = animationFactory;
            _radialExplosionParamGroup = animationContext
                .GetGroup(AnimationMatcher
                    .AllOf(AnimationMatcher.RadialExplosionAnimationParam)
                    .NoneOf(AnimationMatcher.Destroyed));
            _buffer = new List<AnimationEntity>();

            _hitIntentGroup = stateContext.GetGroup(StateMatcher
                .AllOf(StateMatcher.HitIntent, StateMatcher.Source));
            _hitIntentBuffer = new List<StateEntity>();

            _positionBuffer = new List<Position>();
        }

        /// <summary>
        /// GetEntities fills the reused buffer with a snapshot of the group, and every entity in it
        /// is marked destroyed. The buffer is then cleared so it holds no references between calls.
        /// </summary>
        public void Cleanup()
        {
            var buffer = _buffer;
            _radialExplosionParamGroup.GetEntities(buffer).MarkDestroyed();
            buffer.Clear();
        }

        /// <summary>
        /// An entity that enters either group is collected, so one collector serves both trigger
        /// kinds.
        /// </summary>
        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return new Collector<StateEntity>(
                context.GetGroup(StateMatcher.AllOf(StateMatcher.RadialHit, StateMatcher.Source)),
                context.GetGroup(StateMatcher.AllOf(StateMatcher.Explode, StateMatcher.Action))
            );
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as (radial hit and source) or (explode
        /// with radius &gt; 0 and action).
        /// </summary>
        protected override bool Filter(StateEntity entity)
        {
            return entity.hasRadialHit && entity.hasSource
                   || entity.hasExplode && entity.explode.radius > 0 &&
                   entity.hasAction; // just for single crystal union 
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var positionBuffer = _positionBuffer;
            var gameContext = _gameContext;
            var animationContext = _animationContext;
            var animationFactory = _animationFactory;

            var fieldSize = gameContext.GetFieldSize();
            // GetHitIntentAt removes each match from this snapshot, so one hit intent is paired
            // with at most one element during this Execute.
            var hitIntents = _hitIntentGroup.GetEntities(_hitIntentBuffer);

            for (int i = 0, cnt = entities.Count; i < cnt; i++)
            {
                var entity = entities[i];
                int radius;
                Position position;
                int sourceId;
                if (entity.hasRadialHit)
                {
                    var hit = entity.radialHit;
                    radius = hit.radius.ToValue();
                    position = hit.center;
                    sourceId = entity.source.entityId;
                }
                else
                {
                    // The explode branch needs its action entity to exist and carry a super combo.
                    // Its center is the position of the combo's source entity, and its source id
                    // is the action entity's id, not the source's.
                    var explode = entity.explode;
                    var action = gameContext.GetEntityWithId(entity.action.entityId);
                    radius = explode.radius;
                    if (action == null || !action.hasSuperCombo)
                        continue;

                    var source = gameContext.GetEntityWithId(action.superCombo.sourceId);
                    if (source != null)
                    {
                        position = source.position.value;
                        sourceId = action.GetId();
                    }
                    else
                    {
                        LogWarn("Super combo source not found.");
                        continue;
                    }
                }

                IAnimation delay = null;
                // When a param exists, its delay becomes the base offset for every animation of
                // this explosion. The param is marked destroyed right away, so its group drops it
                // and Cleanup does not touch it again.
                var radialParamEntity = animationContext.GetEntityWithRadialExplosionAnimationParam(sourceId);
                if (radialParamEntity != null)
                {
                    radialParamEntity.isDestroyed = true;
                    delay = radialParamEntity.radialExplosionAnimationParam.delay;
                }

                // For example, radius 2 gives a step of 0.08334 and radius 4 gives 0.125.
                var timeStep = radius < RADIAL_EXPLOSION_WAVE_RADIUS_CELLS
                    ? RADIAL_EXPLOSION_SMALL_WAVE_STEP_TIME_SECONDS
                    : RADIAL_EXPLOSION_BIG_WAVE_STEP_TIME_SECONDS;

                positionBuffer = GetRadialPositions(gameContext, positionBuffer, position, radius, fieldSize.x,
                    fieldSize.y);

                var cnt1 = positionBuffer.Count;
                for (var j = 0; j < cnt1; j++)
                {
                    var pos = positionBuffer[j];
                    var element = gameContext.GetMainLayerElementAtPos(pos);
                    // For example, with a big wave, an orthogonal neighbour (distance 1) starts at
                    // 0, a cell two columns away at 0.125, and a diagonal neighbour (distance 1.5)
                    // at 0.0625.
                    var startTime = (StepDistance(pos, position) - 1) * timeStep;

                    // Only enabled elements that are not yet collected or destroyed get the
                    // element animation. The slot effect below is created for every position.
                    if (element != null && element.isEnabled && !element.isCollected &&
                        !element.isDestroyed)
                    {
                        var crystalDelay = animationFactory.CreateDelay(delay, startTime);
                        // If no intent matches this source and cell, a warning is logged and the
                        // animation gets null hit intent ids.
                        var hitIntent = GetHitIntentAt(hitIntents, pos, sourceId);
                        int[] hitIntendEntityIds = null;
                        if (hitIntent != null)
                        {
                            hitIntendEntityIds = new int[] {hitIntent.GetId()};
                        }
                        else
                        {
                            LogWarn($"HitIntent at {pos} not found (sourceEntityId: {sourceId})");
                        }

                        animationContext.CreateEntity().AddAnimation(AnimationId.RadialExplosion, crystalDelay,
                            new[] {element.GetId()}, true, hitIntendEntityIds);
                    }

                    // The slot effect uses the same base delay and start time as the element at
                    // that cell, so both play in step.
                    var slot = animationFactory.CreateRadialSlotEffect(delay, pos, startTime);
                    animationContext.CreateEntity().AddAnimation(AnimationId.RadialExplosion, slot);
                }
            }

            // Both buffers are cleared so the next Execute starts empty. hitIntents is the same
            // list as _hitIntentBuffer, filled by GetEntities.
            positionBuffer.Clear();
            hitIntents.Clear();
        }

        /// <summary>
        /// Returns the larger of the two axis offsets, and adds 0.5 when they are equal and
        /// non-zero, so exact diagonals land half a ring later. For example, an offset of (3,1)
        /// gives 3, (2,2) gives 2.5 and (0,0) gives 0.
        /// </summary>
        private float StepDistance(Position source, Position target)
        {
            var dx = source.x - target.x;
            var dy = source.y - target.y;

            var absDx = Math.Abs(dx);
            var absDy = Math.Abs(dy);

            if (absDx > absDy)
                return absDx;

            if (absDx < absDy)
                return absDy;

            if (absDx > 0)
                return absDx + 0.5f;

            return 0;
        }

        /// <summary>
        /// A linear scan for the first intent with this source id and position. The match is
        /// removed from the list before it is returned.
        /// </summary>
        [CanBeNull]
        private StateEntity GetHitIntentAt([NotNull] List<StateEntity> hitIntents, Position hitPosition, int sourceId)
        {
            var cnt = hitIntents.Count;
            for (var i = 0; i < cnt; i++)
            {
                var hitIntent = hitIntents[i];
                if (hitIntent.source.entityId == sourceId && hitIntent.hitIntent.position == hitPosition)
                {
                    hitIntents.RemoveAt(i);
                    return hitIntent;
                }
            }

            return null;
        }

        /// <summary>
        /// PositionUtil fills the given list from the center, radius and field size.
        /// ExcludeSpacePosition then filters that same list, and the same instance is returned.
        /// </summary>
        [NotNull]
        private List<Position> GetRadialPositions(
            [NotNull] GameContext gameContext,
            [NotNull] List<Position> positions,
            Position center,
            int radius,
            int fieldWidth,
            int fieldHeight)
        {
            PositionUtil.GetRadialPositions(positions, center, radius, fieldWidth, fieldHeight);
            gameContext.ExcludeSpacePosition(positions);
            return positions;
        }
    }
}
