/*
 * Turns a raw touch into a booster touch while a booster is waiting for its target. Execute reacts
 * to Touch entities and proceeds only when the game is in the booster-activating state and the
 * game-state entity holds an active booster not yet used. It then looks up the main-layer element
 * under the first touch and creates either a BoosterTouch entity, marking the booster used, or an
 * InvalidBoosterTargetTouch entity. In both cases the touch is consumed. Cleanup flags every live
 * BoosterTouch entity destroyed, so a booster touch lasts only until the next Cleanup call.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Booster
{
    /// <summary>
    /// Реализация <see cref="IEmitBoosterInputSystem"/>.
    /// </summary>
    public class EmitBoosterInputSystem : Entitas.ReactiveSystem<InputEntity>, IEmitBoosterInputSystem
    {
        private InputContext _inputContext;
        private StateContext _stateContext;
        private GameContext _gameContext;

        /// <summary>
        /// Reused by Cleanup as the target list for GetEntities, so no new array is allocated on
        /// each call.
        /// </summary>
        private List<InputEntity> _buffer;
        private Entitas.IGroup<InputEntity> _boosterTouchGroup;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        public EmitBoosterInputSystem([NotNull] InputContext inputContext, [NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext) 
            : base(inputContext ?? throw new ArgumentNullException(nameof(inputContext)))
        {
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _inputContext = inputContext;
            _stateContext = stateContext;
            _gameContext = gameContext;

            _buffer = new List<InputEntity>();
            // Destroyed entities are excluded, so Cleanup only flags booster touches that are not
            // yet flagged.
            _boosterTouchGroup = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.BoosterTouch)
                .NoneOf(InputMatcher.Destroyed));
        }

        /// <see cref="Entitas.ICleanupSystem.Cleanup"/>
        public void Cleanup()
        {
            // GetEntities clears the buffer and refills it with the group's current members.
            var boosterTouchEntities = _boosterTouchGroup.GetEntities(_buffer);
            
            for (int i = 0, count = boosterTouchEntities.Count; i < count; i++)
            {
                boosterTouchEntities[i].isDestroyed = true;
            }
        }

        /// <see cref="ReactiveSystemBase{TEntity}.GetTrigger"/>
        protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            // The collector collects an entity when it gains Touch, and also when it loses
            // Destroyed while still having Touch.
            return context.CreateCollector(InputMatcher.AllOf(InputMatcher.Touch)
                .NoneOf(InputMatcher.Destroyed));
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Filter"/>
        protected override bool Filter(InputEntity entity)
        {
            // Rechecked because a collected entity can change before Execute runs. For example,
            // another touch system may already have removed its Touch and flagged it destroyed.
            return entity.hasTouch && !entity.isDestroyed;
        }

        /// <see cref="ReactiveSystemBase{TEntity}.Execute"/>
        protected override void Execute(List<InputEntity> entities)
        {
            var stateContext = _stateContext;
            // The ActiveBooster component lives on the game-state entity, despite the local name.
            var boosterEntity = _stateContext.gameStateEntity;
            var activeBooster = boosterEntity.hasActiveBooster 
                ? boosterEntity.activeBooster 
                : null;
            
            // On this early return the touch is left as it is, so selection, swap and combo
            // systems can still consume it.
            if (!stateContext.IsBoosterActivatingState() || activeBooster == null || activeBooster.isUsed)
            {
                return;
            }
            
            // Only the first collected touch is handled. Any other touches in the list are ignored
            // by this system.
            var singleTouch = entities[0];

            var touchPosition = singleTouch.touch.position;
            var touchTargetEntity = _gameContext.GetMainLayerElementAtPos(touchPosition);
            
            // Only the position is passed on. The target entity found here is not stored in the
            // new entity.
            if (touchTargetEntity.IsActiveBoosterValidTarget())
            {
                // Setting isUsed on the next lines stops any later touch from reaching this branch
                // while the same booster stays active.
                _inputContext.CreateEntity()
                    .AddBoosterTouch(touchPosition);
                
                // Помечаем бустер как использованный
                activeBooster.isUsed = true;
            }
            else
            {
                // An invalid target leaves the booster unused, so the player can touch again while
                // still in the booster-activating state.
                _inputContext.CreateEntity()
                    .isInvalidBoosterTargetTouch = true;
            }
            
            // Removing Touch before flagging destruction makes the Filter of every other touch
            // system reject this entity for the rest of the frame.
            singleTouch.RemoveTouch();
            singleTouch.isDestroyed = true;
        }
    }
}
