/*
 * Turns a chosen bonus-move target into a flag on the board. It reacts to state entities that gain
 * an action and a target, keeps bonus-move activations with a real target id, and consumes each
 * one. The targeted game entity is then marked with the activation intent that
 * BonusMoveSpendSystem counts. A missing target, or one without a position, only produces a
 * warning.
 */
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class BonusMovesActivationIntentSystem : ReactiveSystemBase<StateEntity>
        , IBonusMovesActivationIntentSystem
    {
        [NotNull] private readonly GameContext _gameContext;

        public BonusMovesActivationIntentSystem([NotNull] StateContext stateContext, [NotNull] GameContext gameContext)
            : base(stateContext ?? throw new System.ArgumentNullException(nameof(stateContext)))
        {
            _gameContext = gameContext ?? throw new System.ArgumentNullException(nameof(gameContext));
        }

        protected override ICollector<StateEntity>
            GetTrigger(IContext<StateEntity> context) => context
                .CreateCollector(StateMatcher.AllOf(StateMatcher.Action, StateMatcher.Target)
                    .NoneOf(StateMatcher.SelectTargetLocked));

        /// <summary>
        /// A target id of -1 or below means no target was picked; BonusMovesCancelActivationSystem
        /// destroys those, so they are left alone here.
        /// </summary>
        protected override bool Filter(StateEntity entity) =>
                entity.hasAction && entity.action.type == ActionType.BonusMovesActivation &&
                entity.hasTarget && entity.target.entityId > -1
            ;

        protected override void Execute(List<StateEntity> entities)
        {
            var gameContext = _gameContext;

            for (var i = 0; i < entities.Count; i++)
            {
                var stateEntity = entities[i];

                // The action entity is destroyed before the lookup, so it is consumed even when
                // the target turns out to be missing and no move is spent.
                stateEntity.isDestroyed = true;

                var targetEntity = gameContext.GetEntityWithId(stateEntity.target.entityId);

                // Only entities with a position take the intent; that flag is what the spend
                // system's collector and the activation system's intent group watch.
                if (targetEntity != null && targetEntity.hasPosition)
                {
                    targetEntity.isBonusMoveActivationIntent = true;
                }
                else if (targetEntity == null)
                {
                    this.LogWarn($"Target entity not found: {stateEntity.target.entityId}", nameof(Execute));
                }
                else
                {
                    this.LogWarn($"Target entity has not position: {targetEntity}", nameof(Execute));
                }
            }
        }
    }
}
