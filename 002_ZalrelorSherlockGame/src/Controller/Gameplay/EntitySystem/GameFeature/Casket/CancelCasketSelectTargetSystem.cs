/*
 * Discards casket crystal-generation actions that have a target-selection request and a source but
 * no target yet, as long as target selection is not locked. The collector gathers any action
 * entity matching these components. Filter narrows them to type CasketCrystalGenerate with a
 * non-negative source id, and Execute flags all remaining ones destroyed through MarkDestroyed.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket
{
    /// <summary>
    /// Система для отмены ожидания выбора цели для кристалла в ящике.
    /// </summary>
    public class CancelCasketSelectTargetSystem : ReactiveSystemBase<StateEntity>, ICancelCasketSelectTargetSystem
    {
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public CancelCasketSelectTargetSystem([JetBrains.Annotations.NotNull] StateContext stateContext) : base(
            stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            // ignore
        }

        /// <inheritdoc />
        protected override Entitas.ICollector<StateEntity> GetTrigger(Entitas.IContext<StateEntity> context)
        {
            // The NoneOf part means an action is also collected when it loses its Target or its
            // SelectTargetLocked component and so enters the group.
            return context.CreateCollector(
                StateMatcher
                    .AllOf(StateMatcher.Action,
                        StateMatcher.SelectTarget,
                        StateMatcher.Source)
                    .NoneOf(
                        StateMatcher.Target,
                        StateMatcher.SelectTargetLocked,
                        StateMatcher.Destroyed));
        }

        /// <inheritdoc />
        protected override bool Filter(StateEntity entity)
        {
            // The collector does not look at the action type, so the type and the source id are
            // checked here. An action with a negative source id is kept.
            return entity.hasAction
                   && entity.action.type == ActionType.CasketCrystalGenerate
                   && entity.hasSelectTarget
                   && entity.hasSource
                   && entity.source.entityId >= 0
                   && !entity.hasTarget
                   && !entity.isSelectTargetLocked
                   && !entity.isDestroyed;
        }

        /// <inheritdoc />
        protected override void Execute(List<StateEntity> entities)
        {
            entities.MarkDestroyed();
        }
    }
}
