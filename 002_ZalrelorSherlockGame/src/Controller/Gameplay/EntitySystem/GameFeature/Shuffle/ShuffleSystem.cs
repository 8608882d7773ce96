/*
 * Shuffles the field's swappable elements among their own positions. Execute gathers elements that
 * pass the swappability check, are not input-locked and are not marked to be ignored, and records
 * their positions. It then hands the positions out in random order. Each moved element records its
 * starting position in a shuffle animation intent and is flagged for a potential match check. The
 * three buffers are reused between calls and cleared at the end.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Shuffle
{
    /// <summary>
    /// Система перемешивания доступных для обмена элементов на поле.
    /// </summary>
    public class ShuffleSystem : IShuffleSystem
    {
        private readonly IRandomGenerator _rng;
        private readonly GameContext _gameContext;
        /// <summary>
        /// Candidates must have a position and be swappable, and must not be collected or
        /// destroyed; Execute filters them further.
        /// </summary>
        private readonly IGroup<GameEntity> _pool;
        private readonly List<GameEntity> _poolBuffer;
        private readonly List<GameEntity> _availableBuffer;
        private readonly List<Position> _positionsBuffer;
        public ShuffleSystem([NotNull] GameContext gameContext,
                             [NotNull] IRandomGenerator rng)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            if (rng == null)
                throw new ArgumentNullException(nameof(rng));
            _gameContext = gameContext;
            _rng = rng;

            _pool = _gameContext.GetGroup(GameMatcher.AllOf(
                    GameMatcher.Position,
                    GameMatcher.Swappable)
                                                      .NoneOf(
                    GameMatcher.Collected,
                    GameMatcher.Destroyed));

            _poolBuffer = new List<GameEntity>();
            _availableBuffer = new List<GameEntity>();
            _positionsBuffer = new List<Position>();
        }

        public void Execute()
        {
            var pool = _pool.GetEntities(_poolBuffer);
            var available = _availableBuffer;
            var positions = _positionsBuffer;

            var l = pool.Count;
            for (var i = 0; i < l; i++)
            {
                var element = pool[i];
                if (_gameContext.IsSwappableElement(element) &&
                    !element.IsInputLocked() &&
                    !element.isShuffleIgnore)
                {
                    // The element and its position share an index, so positions holds exactly the
                    // slots being shuffled.
                    available.Add(element);
                    positions.Add(element.position.value);
                }
            }

            // Example with A, B, C at p0, p1, p2: i=2, j=0 places A at p2 and moves C into slot 0;
            // i=1, j=0 places C at p1 and moves B into slot 0; i=0, j=0 places B at p0. Provided
            // Next(n) returns 0..n-1, each element is placed exactly once. If nothing is
            // available, the loop does not run.
            for (int i = available.Count - 1, j; i >= 0; i--)
            {
                j = _rng.Next(i + 1);
                var element = available[j];
                ShuffleElementToPosition(element, positions[i]);
                if (i != j)
                    available[j] = available[i];
            }

            // Both buffers are filled with Add, so they must be emptied here or the next call
            // would reuse stale entries.
            _poolBuffer.Clear();
            _availableBuffer.Clear();
            _positionsBuffer.Clear();
        }

        private void ShuffleElementToPosition(GameEntity element, Position pos)
        {
            // If an intent already exists, the earlier start position is kept and not overwritten.
            if (!element.hasShuffleAnimationIntent)
                element.AddShuffleAnimationIntent(element.position.value);

            element.ReplacePosition(pos);
            element.isPotentialMatchDemand = true;
        }
    }
}
