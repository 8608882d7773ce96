/*
 * Turns collected entities that carry a lightning-generate component into lightning on the
 * accumulative bonus. The reactive trigger gathers game entities that have both the collected and
 * lightning-generate components. Filter rechecks both at execution time. Execute then adds each
 * entity's amount, but only while the game state is one of three listed states.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using JetBrains.Annotations;

using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class AccumulativeBonusAccumulateSystem : ReactiveSystem<GameEntity>, IAccumulativeBonusAccumulateSystem
    {
        private StateContext _stateContext;

        private IAccumulativeBonus _accumulativeBonus;

        public AccumulativeBonusAccumulateSystem([NotNull] IAccumulativeBonus accumulativeBonus,
                                                 [NotNull] GameContext gameContext, [NotNull] StateContext stateContext) :
            base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (accumulativeBonus == null)
            {
                throw new ArgumentNullException(nameof(accumulativeBonus));
            }

            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            _stateContext = stateContext;
            _accumulativeBonus = accumulativeBonus;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Collected,
                GameMatcher.LightningGenerate
            ));
        }

        protected override bool Filter(GameEntity entity)
        {
            // An entity may lose either component between collection and execution, and is dropped
            // here if it does.
            return entity.isCollected && entity.hasLightningGenerate;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Entities collected while the game is in any other state add nothing.
            if (_stateContext.IsGameStateOneOf(GameState.Playing,
                                               GameState.BoosterActivating, GameState.OutOfMoves))
            {
                IAccumulativeBonus accumulativeBonus = _accumulativeBonus;

                for (int i = 0, c = entities.Count; i < c; i++)
                {
                    var lightningComponent = entities[i].lightningGenerate;
                    // For example, count 3 with multiplier 2 adds 6 lightning; a product of zero
                    // or below adds nothing.
                    int count = lightningComponent.count * lightningComponent.multiplier;
                    if (count > 0)
                    {
                        accumulativeBonus.AddLightning(count);
                    }
                }
            }
        }
    }
}
