/*
 * Clears bonus-move actions whose target selection came back empty. It collects state entities
 * that gain an action and keeps bonus-move activations that are neither target-locked nor
 * destroyed. Of those, it destroys every one without a target or with a target id of -1 or below.
 * When every action in the batch was cancelled, it also requests the finished-game state.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class BonusMovesCancelActivationSystem : ReactiveSystemBase<StateEntity>
        , IBonusMovesCancelActivationSystem
    {
        [NotNull]
        private readonly StateContext _stateContext;

        public BonusMovesCancelActivationSystem([NotNull]StateContext stateContext) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            _stateContext = stateContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) => context
            .CreateCollector(StateMatcher.AllOf(StateMatcher.Action)                
                .NoneOf(StateMatcher.SelectTargetLocked
                    ,StateMatcher.Destroyed));
        
        protected override bool Filter(StateEntity entity) =>
            entity.hasAction && entity.action.type==ActionType.BonusMovesActivation && 
            !entity.isSelectTargetLocked && !entity.isDestroyed;
        
        protected override void Execute(List<StateEntity> entities)
        {
            var entityCount = entities.Count;
            var selectorCanceledEntityCount = 0;
            
            for (int i = 0; i < entityCount; i++)
            {
                var entity = entities[i];
                // A missing target component and an id of -1 or below are treated the same: the
                // selector gave nothing.
                if (!entity.hasTarget || entity.target.entityId <= -1)
                {
                    selectorCanceledEntityCount++;
                    entity.isDestroyed = true; //selector canceled, destroy dead intent
                }
            }

            // Example: with three actions and two cancelled, only those two are destroyed and the
            // game goes on; with three of three cancelled, the phase ends.
            if (selectorCanceledEntityCount == entityCount)
            {
                entities.MarkDestroyed();
                var stateContext = _stateContext;
                // Checking the group first avoids a second finished-game intent if
                // BonusMovesActivationSystem has already made one.
                if (stateContext.GetGroup(StateMatcher.FinishedGameStateIntent).count <= 0)
                    stateContext.CreateEntity().isFinishedGameStateIntent = true;
            }
        }
    }
}
