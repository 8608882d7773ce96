/*
 * Applies pending AddMoves requests to the move counter on each Execute. It reads every AddMoves
 * entity that is neither destroyed nor animation-locked, adds each positive count through the
 * state context and destroys each request. If any moves were added while the game is out of moves,
 * it asks for a return to the playing state with an intent entity.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.AddMoves
{
    using System;
    using System.Collections.Generic;
    using Entitas;
    using JetBrains.Annotations;
    using Support.Extension;
    
    public class AddMovesSystem: SystemBase, IAddMovesSystem
    {
        private StateContext _stateContext;

        private IGroup<StateEntity> _addMovesGroup;
        private List<StateEntity> _addMovesBuffer;

        public AddMovesSystem([NotNull] StateContext stateContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            
            _stateContext = stateContext;

            _addMovesGroup = stateContext.GetGroup(StateMatcher.AllOf(StateMatcher.AddMoves)
                .NoneOf(StateMatcher.Destroyed, StateMatcher.AnimationLocked));
            _addMovesBuffer = new List<StateEntity>();
        }

        public void Execute()
        {
            var sc = _stateContext;
            var movesEntities = _addMovesGroup.GetEntities(_addMovesBuffer);
            var total = movesEntities.Count;

            var added = false;

            for (var i = 0; i < total; i++)
            {
                var se = movesEntities[i];
                var count = se.addMoves.count;
                // A count of zero or below is consumed without changing moves; for counts 3 and 0,
                // AddMoves(3) runs once and both entities are destroyed.
                if (count > 0)
                {
                    sc.AddMoves(count);
                    added = true;
                }
                
                se.isDestroyed = true;
            }

            if (added && sc.IsOutOfMovesState())
            {
                sc.CreateEntity().isPlayingGameStateIntent = true;
            }

            _addMovesBuffer.Clear();
        }
    }
}
