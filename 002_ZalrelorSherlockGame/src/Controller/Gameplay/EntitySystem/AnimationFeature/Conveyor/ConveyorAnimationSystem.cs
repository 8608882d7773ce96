/*
 * Switches every conveyor cell's view between moving and idle whenever the conveyor-active flag on
 * the state context is added or removed. On each trigger it reads the current flag once and
 * applies it to all conveyor cells whose view element is created. A moving cell gets its direction
 * from the conveyor entity found through the cell's conveyorId.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Conveyor;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Conveyor
{
    public class ConveyorAnimationSystem : ReactiveSystemBase<StateEntity>, IConveyorAnimationSystem
    {
        private ViewContext _viewContext;
        private GameContext _gameContext;
        private StateContext _stateContext;
        private System.Collections.Generic.List<GameEntity> _convBuffer;

        public ConveyorAnimationSystem(
            [NotNull] StateContext stateContext,
            [NotNull]
            GameContext gameContext,
            [NotNull]
            ViewContext viewContext) :
            base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
	        if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
	        if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

	        _gameContext = gameContext;
	        _viewContext = viewContext;
            _stateContext = stateContext;
            _convBuffer = new System.Collections.Generic.List<GameEntity>();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            // Both adding and removing the flag trigger this system. Filter accepts everything
            // because Execute reads the current flag rather than the collected entities.
            return context.CreateCollector(StateMatcher.ConveyorActive.AddedOrRemoved());
        }

        protected override bool Filter(StateEntity entity)
        {
            return true;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            // The cells are copied into the reused buffer so that the whole set is walked as it
            // stood at this moment.
            var conveyorCells 
                = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.ConveyorCell, GameMatcher.ViewElement))
                    .GetEntities(_convBuffer);

            // The flag is read once, so every cell in this pass gets the same state even when
            // several state entities were collected.
            var isActive = _stateContext.isConveyorActive;
            
            for (int i = 0, count = conveyorCells.Count; i < count; i++)
            {
                var conveyorCell = conveyorCells[i];
                if (!conveyorCell.viewElement.isCreated) continue;

                // Cells whose view lacks an IConveyorAnimatedView component are skipped.
                var view = conveyorCell.GetView(_viewContext)?.GetComponent<IConveyorAnimatedView>();
                if (view == null) continue;

                var conveyorId = conveyorCell.conveyorCell.conveyorId;
                var conveyor = _gameContext.GetEntityWithId(conveyorId).conveyor;

                // Move receives the negated clockwise flag; for example, a clockwise conveyor
                // calls Move(false).
                if (isActive) view.Move(!conveyor.isClockwise);
                else view.Idle();
            }
        }
    }
}
