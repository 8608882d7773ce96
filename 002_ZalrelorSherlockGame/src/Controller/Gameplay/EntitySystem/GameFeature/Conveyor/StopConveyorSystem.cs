/*
 * Stops the conveyor once it is active but no longer start locked. The collector picks up the
 * state entity that has ConveyorActive without ConveyorStartLocked, and Execute clears the active
 * flag.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    public class StopConveyorSystem : ReactiveSystemBase<StateEntity>, IStopConveyorSystem
    {
        private StateContext _stateContext;

        public StopConveyorSystem([NotNull] StateContext stateContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            _stateContext = stateContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.AllOf(
                StateMatcher.ConveyorActive)
                .NoneOf(StateMatcher.ConveyorStartLocked));
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.isConveyorActive && !entity.isConveyorStartLocked;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            // The batch is not read; the single flag on the state context is cleared once per
            // call.
            _stateContext.isConveyorActive = false;
        }
    }
}
