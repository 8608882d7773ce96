/*
 * Turns pointer-down events from the field view into Touch entities. Initialize registers this
 * object as the view's down handler, and TearDown clears it. Each press accepted by isInputActive
 * from the base class creates a new input entity holding the pressed cell. The touch-reacting
 * booster, combo, selection and swap systems then consume that entity.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Destroy;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// Реализация <see cref="IEmitTouchSystem"/>.
    /// </summary>
    public class EmitTouchSystem : InputSystemBase, IEmitTouchSystem, IElementDownHandler
    {
        private IFieldView _fieldView;
        private InputContext _inputContext;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="fieldView">Представление игрового поля.</param>
        /// <param name="fieldInputLockGroups">Группы, блокировки ввода на поле.</param>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null или пустые.</exception>
        public EmitTouchSystem([NotNull] IFieldView fieldView,
            [NotNull] [NotEmpty] Entitas.IGroup[] fieldInputLockGroups, [NotNull] InputContext inputContext,
            [NotNull] GameContext gameContext, [NotNull] StateContext stateContext)
            : base(gameContext, stateContext, fieldInputLockGroups)
        {
            if (fieldView == null)
                throw new ArgumentNullException(nameof(fieldView));
            
            if (inputContext == null)
                throw new ArgumentNullException(nameof(inputContext));

            _fieldView = fieldView;
            _inputContext = inputContext;
        }

        /// <see cref="Entitas.IInitializeSystem.Initialize"/>
        public void Initialize()
        {
            // From here on the field view sends its pointer-down events to OnPointerDown.
            _fieldView.downHandler = this;
        }

        /// <see cref="IElementDownHandler.OnPointerDown"/>
        public void OnPointerDown(Vector2 value)
        {
            // A press while input is inactive is dropped, and no entity is created.
            if (!isInputActive)
            {
                return;
            }

            // Rounds the view coordinates to the nearest cell, for example (2.4, 3.6) becomes (2,
            // 4).
            var touchPosition = Vector2Int.RoundToInt(value);

            // Each press creates its own entity. Several presses in one frame give several Touch
            // entities, while the consuming systems read only the first collected one.
            _inputContext.CreateEntity()
                .AddTouch(new Position(touchPosition.x, touchPosition.y));
        }

        /// <see cref="Entitas.ITearDownSystem.TearDown"/>
        public void TearDown()
        {
            // Clearing the handler stops the view from calling into this system after teardown.
            _fieldView.downHandler = null;
        }
    }
}
