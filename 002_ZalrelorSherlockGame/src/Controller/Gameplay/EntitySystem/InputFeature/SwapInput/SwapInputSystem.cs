/*
 * Turns a touch on a cell next to the selected element into a SwapInput request. Execute ignores
 * the touch when there is no game data or when the element under the touch is input-locked.
 * Otherwise, when there is a live selected entity with a position, a neighbouring touch creates a
 * SwapInput. That SwapInput uses the selected position as source and the touch as target, and the
 * touch is consumed. The selection is cleared whether or not the touch was a neighbour. A
 * non-neighbouring touch stays alive for other systems.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput
{
    /// <summary>
    /// Реализация <see cref="ISwapInputSystem"/>.
    /// </summary>
    public class SwapInputSystem : Entitas.ReactiveSystem<InputEntity>, ISwapInputSystem
    {
        private GameContext _gameContext;
        private InputContext _inputContext;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если inputContext == null или gameContext == null.</exception>
        public SwapInputSystem([NotNull] InputContext inputContext,
            [NotNull] GameContext gameContext) : base(inputContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof( gameContext));

            _inputContext = inputContext;
            _gameContext = gameContext;
        }
        
        /// <see cref="ReactiveSystemBase{TEntity}.GetTrigger"/>
        protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.AllOf(InputMatcher.Touch)
                .NoneOf(InputMatcher.Destroyed));
        }
        
        /// <see cref="ReactiveSystemBase{TEntity}.Filter"/>
        protected override bool Filter(InputEntity entity)
        {
            return entity.hasTouch && !entity.isDestroyed;
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Execute"/>
        protected override void Execute(List<InputEntity> entities)
        {
            var inputContext = _inputContext;
            var gameContext = _gameContext;

            // Touches are ignored until the GameData entity exists.
            if (gameContext.gameDataEntity == null)
                return;

            var singleTouch = entities[0];

            var touchPosition = singleTouch.touch.position;
            // A touch on a locked element leaves both the touch and the current selection
            // unchanged.
            if (gameContext.GetMainLayerElementAtPos(touchPosition)
                .IsInputLocked())
                return;
            
            var selectedEntity = gameContext.selectedEntity;
            // The swap is considered only with a selected, positioned, non-destroyed entity.
            // Otherwise the touch is left as it is.
            if (selectedEntity != null && selectedEntity.hasPosition && !selectedEntity.isDestroyed)
            {
                var selectedEntityPosition = selectedEntity.position.value;
            
                // For example, with the selection at (3, 3) and a touch at (3, 4), this creates
                // SwapInput(source (3, 3), target (3, 4)), provided IsNeighborTo accepts the pair.
                if (selectedEntityPosition.IsNeighborTo(touchPosition))
                {
                    // copy data to the new swap input entity, because touch entity will be destroyed(reset)
                    inputContext.CreateEntity()
                        .AddSwapInput(selectedEntityPosition, touchPosition);

                    // The touch is consumed only when a swap request was created.
                    singleTouch.RemoveTouch();
                    singleTouch.isDestroyed = true;
                }

                // Deselection also happens for a non-neighbouring touch, which stays alive for any
                // later touch system.
                selectedEntity.isSelected = false;
            }
        }
    }
}
