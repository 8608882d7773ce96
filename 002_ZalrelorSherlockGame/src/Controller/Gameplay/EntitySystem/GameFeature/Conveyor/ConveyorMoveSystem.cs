/*
 * Moves conveyor plates, and any main-layer element on them, one step along the conveyor each time
 * the state context's ConveyorActive flag is set. The triggering state entities are not read. For
 * each plate, the conveyor element on its cell gives the target cell through conveyorNextPosition.
 * The plate and the element on that cell then each get a change-position intent to that target,
 * with the same teleport flag.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    public class ConveyorMoveSystem : ReactiveSystemBase<StateEntity>, IConveyorMoveSystem
    {
        private GameContext _gameContext;
        private IGroup<GameEntity> _platesGroup;
        /// <summary>
        /// Reused list that GetEntities clears and refills with the plates, so a run does not
        /// allocate a new array.
        /// </summary>
        private List<GameEntity> _platesBuffer;

        public ConveyorMoveSystem([NotNull] StateContext stateContext, [NotNull] GameContext gameContext) 
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
            
            _gameContext = gameContext;
            _platesGroup = _gameContext.GetGroup(GameMatcher.ConveyorPlate);
            _platesBuffer = new List<GameEntity>();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.ConveyorActive);
        }

        protected override bool Filter(StateEntity entity)
        {
            return entity.isConveyorActive;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var platesGroup = _platesGroup;
            var entries = platesGroup?.GetEntities(_platesBuffer);
            if (entries != null)
            {
                for (int i = 0, ii = entries.Count; i < ii; i++)
                {
                    var plate = entries[i];
                    var pos = plate.position.value;
                    
                    var conveyor = _gameContext.GetConveyorElementAt(pos);
                    
                    if (conveyor != null)
                    {
                        // A target that is not a neighbour of the plate's cell makes the move a
                        // teleport. For example, pos (2,3) with next (5,3) gives teleport = true.
                        var next = conveyor.conveyorNextPosition.next;

                        var teleport = false;

                        if (!pos.IsNeighborTo(next))
                        {
                            teleport = true;
                        }
                        else
                        {
                            var nextConveyorEntity = _gameContext.GetConveyorElementAt(next);
                            if (nextConveyorEntity != null)
                            {
                                // This case covers two adjacent cells that point at each other,
                                // such as (2,3) → (3,3) and (3,3) → (2,3). Here the move is a
                                // teleport only when the source conveyor entity lacks the Conveyor
                                // component. Every other adjacent case stays false.
                                if (nextConveyorEntity.conveyorNextPosition.next == pos)
                                {
                                    teleport = !conveyor.hasConveyor;
                                }
                            }
                        }
                        
                        plate.AddChangePositionIntent(next, teleport);
                        // The element is looked up at the old cell before any intent is applied,
                        // so it is the one riding this plate.
                        var mainElement = _gameContext.GetMainLayerElementAtPos(pos);
                        mainElement?.AddChangePositionIntent(next, teleport);
                    }
                }
            }
        }
    }
}
