/*
 * Selects the game element under a new touch while the game is Playing or BoosterActivating. On
 * each Touch addition, Execute takes the first touch. A touch on a space cell is consumed without
 * selecting anything. A touch on a selectable, input-unlocked main-layer element replaces the
 * current selection with that element and is consumed. Any other touch, or any touch in other
 * states, stays alive for the remaining touch systems.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection
{
    /// <summary>
    /// Реализация <see cref="ISelectionSystem"/>.
    /// </summary>
    public class SelectionSystem : Entitas.ReactiveSystem<InputEntity>, ISelectionSystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        public SelectionSystem([NotNull] InputContext inputContext, [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext) : base(inputContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            
            _gameContext = gameContext;
            _stateContext = stateContext;
        }

        /// <see cref="ReactiveSystemBase{TEntity}.GetTrigger"/>
        protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            // This collects on Touch additions only. Already destroyed entities are then rejected
            // by Filter.
            return context.CreateCollector(InputMatcher.Touch.Added());
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Filter"/>
        protected override bool Filter(InputEntity entity)
        {
            return entity.hasTouch && !entity.isDestroyed;
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Execute"/>
        protected override void Execute(List<InputEntity> entities)
        {
            var stateContext = _stateContext;
            var gameContext = _gameContext;

            // In any other state the touch is not consumed, and the selection is not changed.
            if (!stateContext.IsGameStateOneOf(GameState.Playing, GameState.BoosterActivating))
            {
                return;
            }

            var singleTouch = entities[0];

            var touchPosition = singleTouch.touch.position;

            // A touch on a space cell is consumed, so no other touch system acts on it.
            if (gameContext.IsSpaceInPosition(touchPosition))
            {
                RemoveTouch(singleTouch);

                return;
            }

            var interactableEntityAtPosition = gameContext.GetMainLayerElementAtPos(touchPosition);
            var isSelectableEntity = gameContext.IsSelectableElement(interactableEntityAtPosition);
            // The touch is kept here, and the current selection is not reset.
            if (!isSelectableEntity || interactableEntityAtPosition.IsInputLocked())
            {
                return;
            }

            // The previous selection is cleared first, so only the newly touched element ends up
            // selected.
            gameContext.ResetSelectedItem();

            interactableEntityAtPosition.isSelected = true;

            RemoveTouch(singleTouch);
        }

        /// <summary>
        /// Removes Touch and then flags destruction, so other touch systems' Filter rejects the
        /// entity.
        /// </summary>
        private void RemoveTouch(InputEntity ent)
        {
            ent.RemoveTouch();
            ent.isDestroyed = true;
        }
    }
}
