/*
 * A reactive system on state entities that gain HitApplied; it adds a radial destroying-element
 * effect at each hit cell that a radial explosion wave targeted. Per Execute, the processed hit
 * intents (HitIntent, Source and IntentProcessed) are read once into a reused buffer, and the
 * whole batch is skipped when there are none. Each applied hit is then matched against those
 * intents by position through a linear scan.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

    public class ExplosionWaveDamageEffectSystem : ReactiveSystemBase<StateEntity>
        , IExplosionWaveDamageEffectSystem
    {
        private AnimationContext _animationContext;

        /// <summary>
        /// Reused list that the intent group fills once per Execute.
        /// </summary>
        private List<StateEntity> _buffer;

        /// <summary>
        /// Only intents already marked IntentProcessed are considered, so pending intents never
        /// produce this effect.
        /// </summary>
        private IGroup<StateEntity> _hitIntentGroup;

        private IGameplayAnimationFactory _gameplayAnimationFactory;

        public ExplosionWaveDamageEffectSystem(
            [NotNull] IGameplayAnimationFactory gameplayAnimationFactory
            , [NotNull] StateContext stateContext
            , [NotNull] AnimationContext animationContext
        )
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (gameplayAnimationFactory == null) throw new ArgumentNullException(nameof(gameplayAnimationFactory));
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));

            this._animationContext = animationContext;
            this._gameplayAnimationFactory = gameplayAnimationFactory;

            this._hitIntentGroup = stateContext.GetGroup(
                StateMatcher.AllOf(
                    StateMatcher.HitIntent,
                    StateMatcher.Source,
                    StateMatcher.IntentProcessed
                )
            );

            this._buffer = new List<StateEntity>();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            // Fires whenever a state entity gains or replaces HitApplied.
            return context.CreateCollector(StateMatcher.HitApplied);
        }

        protected override bool Filter(StateEntity entity) => entity.hasHitApplied;

        protected override void Execute(List<StateEntity> entities)
        {
            // The same list is refilled on every Execute, so the intents seen are those present at
            // the time this system runs.
            var intentEntites = this._hitIntentGroup.GetEntities(this._buffer);
            // With no processed intents no cell can match, so the loop over applied hits is
            // skipped entirely.
            if (intentEntites.Count <= 0)
            {
                return;
            }

            var count = entities.Count;
            var animationContext = this._animationContext;
            var animationFactory = this._gameplayAnimationFactory;
            for (int i = 0; i < count; i++)
            {
                var entity = entities[i];
                var position = entity.hitApplied.position;
                // Hits from other sources, or intents lacking the radial wave flag, produce no
                // effect.
                if (!this.HasRadialExplosionWaveHitIntentAt(intentEntites, position))
                {
                    continue;
                }

                var animation = animationFactory.CreateRadialDestroyingElementEffect(position);

                // Each matching hit gets its own animation entity, with no lock ids.
                var animationsEntity = animationContext.CreateEntity();
                animationsEntity.AddAnimation(
                    AnimationId.RadialExplosionEffect
                    , animation
                );
            }
        }

        /// <summary>
        /// Returns true on the first intent with the same position that is flagged
        /// isRadialExplosionWave. The cost is one pass over the intents for each applied hit.
        /// </summary>
        private bool HasRadialExplosionWaveHitIntentAt(List<StateEntity> hitIntentEntities, Position position)
        {
            var count = hitIntentEntities.Count;
            for (int i = 0; i < count; i++)
            {
                var entity = hitIntentEntities[i];
                if (entity.hitIntent.position == position && entity.isRadialExplosionWave)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
