/*
 * Turns the end of a turn into a conveyor activation request. When a TurnComplete game entity is
 * collected and at least one Conveyor entity exists, it creates a state entity that carries a
 * ConveyorActivate action.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    public class ConveyorStartSystem : ReactiveSystemBase<GameEntity>, IConveyorStartSystem
    {
        private StateContext _stateContext;
        private IGroup<GameEntity> _conveyorGroup;

        public ConveyorStartSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext) : 
            base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));
            
            _conveyorGroup = gameContext.GetGroup(GameMatcher.Conveyor);
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.TurnComplete);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isTurnComplete;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Only one action is created per batch, however many TurnComplete entities were
            // collected. A level without conveyors creates none.
            if (_conveyorGroup.count > 0)
            {
                _stateContext.CreateEntity().AddAction(ActionType.ConveyorActivate, 0);
            }
        }
    }
}
