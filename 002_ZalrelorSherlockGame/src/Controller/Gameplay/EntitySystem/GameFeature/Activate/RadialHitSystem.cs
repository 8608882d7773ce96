/*
 * Expands radial hit requests in the state context into per-cell hit intents. Each collected
 * request that has a source and a radius other than None is handled against the field's width and
 * height. The radius is converted to a cell distance, positions around the center are gathered,
 * and every live main-layer element there gets a hit intent. Each intent is sourced to the
 * request's source and flagged as part of a radial wave. A handled request is then destroyed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class RadialHitSystem : ReactiveSystemBase<StateEntity>, IRadialHitSystem
    {
        private StateContext _stateContext;
        private GameContext _gameContext;

        /// <summary>
        /// Reused for the elements found on each call.
        /// </summary>
        private List<GameEntity> _entityBuffer;
        /// <summary>
        /// Reused for the positions found on each call.
        /// </summary>
        private List<Position> _positionBuffer;
        
        public RadialHitSystem(
            [NotNull] StateContext stateContext, [NotNull] GameContext gameContext) : base(stateContext ?? throw new System.ArgumentNullException(nameof(stateContext)))
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            
            _stateContext = stateContext;
            _gameContext = gameContext;
            
            _entityBuffer = new List<GameEntity>();
            _positionBuffer = new List<Position>();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher
                .AllOf(StateMatcher.RadialHit,StateMatcher.Source)
                .NoneOf(StateMatcher.Destroyed));
        }

        protected override bool Filter(StateEntity entity) => entity.hasRadialHit 
                                                              && entity.radialHit.radius != HitRadius.None 
                                                              && entity.hasSource && !entity.isDestroyed;

        protected override void Execute(List<StateEntity> entities)
        {
            var gameContext = _gameContext;
            var stateContext = _stateContext;
            var fieldComponent = gameContext.hasField ? gameContext.field : null;
            
            // With no field component nothing is expanded and the requests are not destroyed; only
            // a warning is logged.
            if (fieldComponent != null)
            {
                for (int i = 0, count = entities.Count; i < count; i++)
                {
                    var radialEntity = entities[i];
                    Explode(stateContext, gameContext, radialEntity, fieldComponent.width, fieldComponent.height);
                }
            }
            else
            {
                this.LogWarn("Required field component hasn't been found!", nameof(Execute));
            }
        }

        private void Explode([NotNull] StateContext stateContext, [NotNull] GameContext gameContext,
            StateEntity radialHitEntity, int fieldWith, int fieldHeight)
        {
            var hitComponent = radialHitEntity.radialHit;
            var center = hitComponent.center;
            var radius = hitComponent.radius;
            var sourceId = radialHitEntity.source.entityId;

            var sourceEntity = gameContext.GetEntityWithId(sourceId);

            // A missing source only logs a warning; the intents below still carry its id.
            if (sourceEntity == null)
            {
                LogWarn($"Radial hit source not found (sourceId: {sourceId}, center: {center})", nameof(Explode));
            }

            var r = radius.ToValue();
            // A radius that maps to 0 or less returns before the destroy at the end, so such a
            // request keeps its components.
            if (r <= 0)
                return;

            // TopDownHit runs only when the source still exists and the radius is positive.
            sourceEntity?.TopDownHit();

            // The returned list is the shared element buffer, so it is read in full here before
            // any later call refills it.
            var elements = GetBigSquareElements(center, r, fieldWith, fieldHeight);

            for (int i = 0, count = elements.Count; i < count; i++)
            {
                var element = elements[i];
                
                var intent =  stateContext.CreateEntity();
                intent.AddHitIntent(element.position.value);
                intent.AddSource(sourceId);
                // Adds one intent per element found; the wave flag is set here, while the line and
                // color systems do not set it.
                intent.isRadialExplosionWave = true;
            }

            // Destroying the request only after its intents exist keeps it from being expanded
            // again.
            radialHitEntity.isDestroyed = true;
        }

        /// <summary>
        /// PositionUtil.GetRadialPositions decides which positions are in range from the center, r
        /// and the field size; this method only drops cells with no live element.
        /// </summary>
        private List<GameEntity> GetBigSquareElements(Position center, int r, int fieldWidth, int fieldHeight)
        {
            var gameContext = _gameContext;
            var elements = _entityBuffer;
            // The buffer is cleared on each call, so the list holds only this call's elements.
            elements.Clear();

            var p = _positionBuffer;
            PositionUtil.GetRadialPositions(p, center, r, fieldWidth, fieldHeight);
            
            for (int i = 0, count = p.Count; i < count; i++)
            {
                var element = gameContext.GetMainLayerElementAtPos(p[i]);
                // Empty cells and destroyed elements are skipped.
                if (element!=null && !element.isDestroyed)
                    elements.Add(element);
            }

            return elements;
        }
    }
}
