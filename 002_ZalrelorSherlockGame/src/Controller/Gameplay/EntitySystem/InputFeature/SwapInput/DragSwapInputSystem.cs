/*
 * Turns a finished drag gesture into a swap request. The system wakes when drag input entities are
 * collected, but it reads the single drag entity straight from the input context. It acts only if
 * game data exists, the drag has a target, neither end cell is input-locked and the two positions
 * are neighbours. In that case it creates a SwapInput entity, strips and destroys the drag entity,
 * and clears any current selection in the game context.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput
{
    using System;
    using System.Collections.Generic;
    using Component;
    using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.EmitTouch;
    using Entitas;
    using JetBrains.Annotations;
    using Support.Extension;
    
    public class DragSwapInputSystem: ReactiveSystem<InputEntity>, IDragSwapInputSystem
    {
        private GameContext _gameContext;
        private InputContext _inputContext;
        
        public DragSwapInputSystem(
            [NotNull] InputContext inputContext,
            [NotNull] GameContext gameContext) : base(inputContext)
        {
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            
            _gameContext = gameContext;
            _inputContext = inputContext;
        }

        protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.Drag);
        }

        protected override bool Filter(InputEntity entity)
        {
            // A drag still in progress has no target yet and is skipped until one is set.
            return entity.hasDrag && entity.drag.target.HasValue && !entity.isDestroyed;
        }

        protected override void Execute(List<InputEntity> entities)
        {
            var inputContext = _inputContext;
            var gameContext = _gameContext;
            var de = inputContext.dragEntity;
            var drag = de.drag;
            if (gameContext.gameDataEntity != null && drag.target.HasValue)
            {                
                var source = drag.source;
                var target = drag.target.Value;
                var se = gameContext.GetMainLayerElementAtPos(source);
                var te = gameContext.GetMainLayerElementAtPos(target);
                // A drag over a locked element or across non-adjacent cells leaves the drag entity
                // in place and creates no swap.
                if (!se.IsInputLocked() && !te.IsInputLocked() && source.IsNeighborTo(target))
                {
                    inputContext.CreateEntity().AddSwapInput(drag.source, drag.target.Value);
                    de.RemoveDrag();
                    de.isDestroyed = true;
                    if (gameContext.isSelected)
                    {
                        gameContext.selectedEntity.isSelected = false;
                    }
                }
            }
        }
    }
}
