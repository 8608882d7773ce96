/*
 * Moves each out-of-moves state that reaches Ready2Leave on to Leaving, where
 * LeaveOutOfMovesStateSystem takes over.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    public class Ready2LeaveOutOfMovesStateSystem : ReactiveSystemBase<StateEntity>, IReady2LeaveOutOfMovesStateSystem
    {
        public Ready2LeaveOutOfMovesStateSystem([NotNull] StateContext stateContext)

                : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(
                    StateMatcher
                            .AllOf(
                                    StateMatcher.OutOfMoves
                            )
            );
        }

        /// <summary>
        /// The collector fires for every add or replace of OutOfMoves, so other states are dropped
        /// here.
        /// </summary>
        protected override bool Filter(StateEntity entity)
        {
            return entity.hasOutOfMoves &&
                    entity.outOfMoves.state == OutOfMovesState.Ready2Leave;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var l = entities.Count;
            for (var i = 0; i < l; i++)
                entities[i].ReplaceOutOfMoves(OutOfMovesState.Leaving);
        }
    }
}
