/*
 * Converts AdditionalMoves entities into AddMoves requests tagged with the KitOfMoves source and
 * destroys the originals. The new entities carry AddMoves and no Destroyed flag, so
 * AddMovesSystem's group takes them on its next Execute.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves
{
    using System;
    using System.Collections.Generic;
    using Common;
    using Component.StateFeature.Moves;
    using Entitas;
    using JetBrains.Annotations;
    
    public class AdditionalMovesSystem: ReactiveSystemBase<StateEntity>,
        IAdditionalMovesSystem
    {
        private StateContext _stateContext;

        public AdditionalMovesSystem(
            [NotNull] StateContext stateContext)
            : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            _stateContext = stateContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context
                .CreateCollector(StateMatcher
                    .AllOf(StateMatcher.AdditionalMoves)
                    .NoneOf(StateMatcher.Destroyed));
        }

        protected override bool Filter(StateEntity entity)
        {
            // Rechecked at execution because an entity can gain Destroyed or lose the component
            // after it was collected.
            return entity.hasAdditionalMoves && !entity.isDestroyed;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var sc = _stateContext;
            var total = entities.Count;
            for (var i = 0; i < total; i++)
            {
                var se = entities[i];
                // The count is passed on unchanged; a value of zero or less is later dropped by
                // AddMovesSystem's positive-count check.
                sc.CreateEntity()
                    .AddAddMoves(se.additionalMoves.count, AddMovesSource.KitOfMoves);
                se.isDestroyed = true;
            }
        }
    }
}
