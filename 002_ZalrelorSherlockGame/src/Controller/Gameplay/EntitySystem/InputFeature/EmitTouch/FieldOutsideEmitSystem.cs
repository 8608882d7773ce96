/*
 * Controls the raycast intercepting area that reports touches during booster activation. Execute
 * runs whenever the GameState component changes. On entering BoosterActivating, it points the area
 * at the field collider, enables it and subscribes OnFieldOutsideTouched. On leaving
 * BoosterActivating, it disables the area, clears its collider and unsubscribes. Each trigger from
 * the area creates an OutsideTouch input entity. Cleanup destroys all OutsideTouch entities, so
 * consumers must read them before Cleanup runs. TearDown resets the area in case the system stops
 * during booster activation.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// Реализация <see cref="IFieldOutsideEmitSystem"/>.
    /// </summary>
    public class FieldOutsideEmitSystem : Entitas.ReactiveSystem<StateEntity>, IFieldOutsideEmitSystem
    {
        private InputContext _inputContext;
        private StateContext _stateContext;

        /// <summary>
        /// The area uses this collider as its target only while the booster is activating.
        /// Otherwise its target is null.
        /// </summary>
        private IBoxCollider2D _fieldCollider;
        private Entitas.IGroup<InputEntity> _outsideTouchGroup;
        /// <summary>
        /// Reused by Cleanup so that collecting the group's entities allocates no new array.
        /// </summary>
        private List<InputEntity> _outsideTouchGroupBuffer;
        private IUIRaycastInterceptingArea _raycastInterceptingArea;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <param name="fieldCollider">Коллайдер поля.</param>
        /// <param name="raycastInterceptingArea">Raycast зона контроллера ввода.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        public FieldOutsideEmitSystem([NotNull] InputContext inputContext, [NotNull] StateContext stateContext,
            [NotNull] IBoxCollider2D fieldCollider, [NotNull] IUIRaycastInterceptingArea raycastInterceptingArea)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            _inputContext = inputContext ?? throw new ArgumentNullException(nameof(inputContext));
            _stateContext = stateContext;
            _fieldCollider = fieldCollider ?? throw new ArgumentNullException(nameof(fieldCollider));
            _raycastInterceptingArea = raycastInterceptingArea ??
                                       throw new ArgumentNullException(nameof(raycastInterceptingArea));

            _outsideTouchGroupBuffer = new List<InputEntity>();
            // This group is not filtered by Destroyed, because Cleanup removes its members
            // outright instead of flagging them.
            _outsideTouchGroup = inputContext.GetGroup(InputMatcher.OutsideTouch);
        }

        /// <see cref="Entitas.ICleanupSystem.Cleanup"/>
        public void Cleanup()
        {
            var outsideTouchEntities = _outsideTouchGroup.GetEntities(_outsideTouchGroupBuffer);
            
            for (var iterator = 0; iterator < outsideTouchEntities.Count; iterator++)
            {
                // Destroy removes the entity from the context at once, unlike the isDestroyed flag
                // used by the other input systems. The buffered list keeps the loop stable while
                // the group shrinks.
                outsideTouchEntities[iterator].Destroy();
            }
        }

        /// <see cref="ITearDownSystem.TearDown"/>
        public void TearDown()
        {
            // This disables the area and unsubscribes even if the game never left booster
            // activation.
            ResetRaycastInterceptingArea();
        }

        /// <see cref="ReactiveSystemBase{TEntity}.GetTrigger"/>
        protected override Entitas.ICollector<StateEntity> GetTrigger(Entitas.IContext<StateEntity> context)
        {
            // In Entitas, both adding and replacing GameState reach this collector, so every state
            // change triggers Execute.
            return context.CreateCollector(StateMatcher.GameState);
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Filter"/>
        protected override bool Filter(StateEntity entity)
        {
            // Every collected state entity is accepted, because Execute reads the current state
            // from the context, not from the list.
            return true;
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Execute"/>
        protected override void Execute(List<StateEntity> entities)
        {
            var stateContext = _stateContext;

            // While the state is BoosterActivating, the method returns after enabling the area, so
            // the reset branch below is skipped.
            if (stateContext.IsBoosterActivatingState())
            {
                var interactionLockArea = _raycastInterceptingArea;

                interactionLockArea.targetCollider = _fieldCollider;
                interactionLockArea.isEnabled = true;
                interactionLockArea.AddTriggerCallback(OnFieldOutsideTouched);

                return;
            }

            // The area is reset only on leaving booster activation. For example, BoosterActivating
            // to Playing resets it, while Playing to Paused leaves it alone.
            if (stateContext.gameState.previous == GameState.BoosterActivating)
            {
                ResetRaycastInterceptingArea();
            }
        }

        /// <summary>
        /// Each trigger creates a fresh OutsideTouch entity, which lasts until the next Cleanup.
        /// The trigger argument is not read.
        /// </summary>
        private void OnFieldOutsideTouched(ITrigger trigger)
        {
            _inputContext.CreateEntity().isOutsideTouch = true;
        }

        private void ResetRaycastInterceptingArea()
        {
            var interactionLockArea = _raycastInterceptingArea;

            interactionLockArea.isEnabled = false;
            interactionLockArea.targetCollider = null;
            // This is the same method as the one added, so delegate equality removes the
            // subscription made in Execute.
            interactionLockArea.RemoveTriggerCallback(OnFieldOutsideTouched);
        }
    }
}
