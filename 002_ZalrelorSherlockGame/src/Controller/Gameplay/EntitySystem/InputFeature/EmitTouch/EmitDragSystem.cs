/*
 * Bridges drag callbacks from the field view into the single Drag entity of the input context.
 * Initialize registers this object as the view's drag handler and starts the view's
 * application-state handling, and TearDown undoes both. OnBeginDrag stores a Drag holding a source
 * cell and no target. OnDrag fills in the target once the pointer reaches a valid neighbouring
 * cell, and OnCancelDrag removes the drag. Cleanup flags a drag destroyed once it has a target.
 * Every callback except Cleanup first checks isInputActive from the base class.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// Реализация <see cref="IEmitDragSystem"/>.
    /// </summary>
    public class EmitDragSystem : InputSystemBase, IEmitDragSystem, IElementDragHandler
    {
        private IFieldView _fieldView;
        private IApplicationStateManager _stateManager;
        private InputContext _inputContext;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="fieldView">Представление поля.</param>
        /// <param name="stateManager">Менеджер состояний приложения.</param>
        /// <param name="fieldInputLockGroups">Группы блокировок ввода на поле.</param>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null или пустые.</exception>
        public EmitDragSystem([NotNull] IFieldView fieldView, [NotNull] IApplicationStateManager stateManager,
            [NotNull] [NotEmpty] Entitas.IGroup[] fieldInputLockGroups, [NotNull] InputContext inputContext,
            [NotNull] GameContext gameContext, [NotNull] StateContext stateContext)
            : base(gameContext, stateContext, fieldInputLockGroups)
        {
            if (fieldView == null)
                throw new ArgumentNullException(nameof(fieldView));
            
            if (stateManager == null)
                throw new ArgumentNullException(nameof(stateManager));
            
            if (inputContext == null)
                throw new ArgumentNullException(nameof(inputContext));

            _fieldView = fieldView;
            _stateManager = stateManager;
            _inputContext = inputContext;
        }

        /// <see cref="Entitas.IInitializeSystem.Initialize"/>
        public void Initialize()
        {
            // From here on the view sends its drag callbacks to this object.
            _fieldView.dragHandler = this;
            _fieldView.StartHandleApplicationState(_stateManager);
        }

        /// <see cref="IElementDragHandler.OnBeginDrag"/>
        public bool OnBeginDrag(Vector2 value)
        {
            var position = value.ToPosition();
            // When input is inactive or the cell is not valid, false is returned and no Drag is
            // created or replaced.
            if (!isInputActive || !_gameContext.IsValidPosition(position))
            {
                return false;
            }

            // Drag is unique in the input context, so this creates the drag entity or overwrites
            // the previous one. A null target means no neighbour has been reached yet.
            _inputContext.ReplaceDrag(position, null);
            return true;
        }

        /// <see cref="IElementDragHandler.OnDrag"/>
        public bool OnDrag(Vector2 value)
        {
            // The return value is false when input is inactive or a target has just been recorded.
            // It is true while the drag is still waiting for a valid neighbouring cell.
            if (!isInputActive)
            {
                return false;
            }

            var position = value.ToPosition();
            if (!_gameContext.IsValidPosition(position))
            {
                return true;
            }

            // This reads the source stored by OnBeginDrag for this drag.
            var dragEntity = _inputContext.dragEntity;
            var sourcePosition = dragEntity.drag.source;
            // Pointer moves that do not land on a neighbour of the source leave the drag unchanged
            // and keep waiting.
            if (!sourcePosition.IsNeighborTo(position))
            {
                return true;
            }

            // The source is kept, and only the target is set. Cleanup then picks this drag up for
            // destruction.
            dragEntity.ReplaceDrag(sourcePosition, position);
            return false;
        }

        /// <see cref="IElementDragHandler.OnCancelDrag"/>
        public void OnCancelDrag()
        {
            if (!isInputActive)
            {
                return;
            }

            var inputContext = _inputContext;
            if (!inputContext.hasDrag)
            {
                return;
            }

            var inputDragEntity = inputContext.dragEntity;
            // The component is removed before the entity is flagged destroyed, so the context no
            // longer reports hasDrag after a cancel.
            inputDragEntity.RemoveDrag();
            inputDragEntity.isDestroyed = true;
        }

        /// <see cref="Entitas.ICleanupSystem.Cleanup"/>
        public void Cleanup()
        {
            var inputContext = _inputContext;
            // A drag still without a target survives Cleanup and carries over to later frames
            // until a target is set or the drag is cancelled.
            if (!inputContext.hasDrag || !inputContext.drag.target.HasValue)
            {
                return;
            }

            inputContext.dragEntity.isDestroyed = true;
        }

        /// <see cref="Entitas.ITearDownSystem.TearDown"/>
        public void TearDown()
        {
            // The handler is cleared before the state handling is stopped, reversing what
            // Initialize set up.
            _fieldView.dragHandler = null;
            _fieldView.FinishHandleApplicationState(_stateManager);
        }
    }
}
