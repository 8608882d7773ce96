/*
 * Activates a combo on the selected game element when the player touches that element's own cell
 * again. On a Touch, Execute compares the first touch position with the position of the selected
 * entity, but only if that entity is flagged ComboTouchActivatable. On a match it reports the
 * combo to the history controller and flags the entity ComboActivate. If game data exists, it also
 * marks the turn complete. While the selected entity carries ComboActivate, its selection is
 * cleared and the touch is consumed. Otherwise the touch stays alive for other systems.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Combo
{
    /// <summary>
    /// Реализация <see cref="IComboTouchActivateSystem"/>.
    /// </summary>
    public class ComboTouchActivateSystem : Entitas.ReactiveSystem<InputEntity>, IComboTouchActivateSystem
    {
        private GameContext _gameContext;
        private IGameplayHistoryController _gameplayHistoryController;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="gameplayHistoryController">Контролер истории геймплея.</param>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        public ComboTouchActivateSystem([NotNull] IGameplayHistoryController gameplayHistoryController,
            [NotNull] InputContext inputContext, [NotNull] GameContext gameContext)
            : base(inputContext ?? throw new ArgumentNullException(nameof(inputContext)))
        {
            if (gameplayHistoryController == null)
                throw new ArgumentNullException(nameof(gameplayHistoryController));

            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _gameplayHistoryController = gameplayHistoryController;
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
            // This is null when no entity is selected, which the next check relies on.
            var selectedEntity = _gameContext.selectedEntity;

            // A selected element that is not combo-activatable, or no selection at all, leaves the
            // touch untouched.
            if (selectedEntity == null || !selectedEntity.isComboTouchActivatable)
            {
                return;
            }

            var singleTouch = entities[0];

            // Проверяем факат нажатия на нужный элемент
            if (selectedEntity.position.value == singleTouch.touch.position)
            {
                // The selected cell is recorded in history before the flags change, and only when
                // the touch hit that exact cell.
                _gameplayHistoryController.ComboActivated(selectedEntity.position.value);

                selectedEntity.isComboActivate = true;
                if (_gameContext.isGameData)
                {
                    // Without a GameData entity the combo still activates, but no turn completion
                    // is flagged.
                    _gameContext.gameDataEntity.isTurnComplete = true;
                }
            }

            // Если активация произошла - снимаем выделение элемента, удаляем входящий компонент
            if (selectedEntity.isComboActivate)
            {
                // This checks the flag rather than the match above. So an entity that already
                // carried ComboActivate also gets deselected here and swallows a touch on any
                // cell.
                selectedEntity.isSelected = false;
                // Removing Touch and flagging destruction keeps later touch systems from acting on
                // the same press.
                singleTouch.RemoveTouch();
                singleTouch.isDestroyed = true;
            }
        }
    }
}
