/*
 * Records the ordered cells an element passes while falling. A path starts with two distinct cells
 * and grows only at its end, and to is always the last cell.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
    public class FallPath : IFallPath
    {
        private List<Position> _path;

        public FallPath(Position fromPosition, Position toPosition)
        {
            if (fromPosition == toPosition)
            {
                throw CreateTargetEqualsException(nameof(toPosition));
            }
            
            _path = new List<Position>() {fromPosition, toPosition};
        }

        public Position to => _path[_path.Count - 1];

        public void Add(Position value)
        {
            // Only a repeat of the last cell is rejected; an earlier cell may appear again. The
            // exception text is the same one the constructor uses.
            if (to == value)
            {
                throw CreateTargetEqualsException(nameof(value));
            }
            
            _path.Add(value);
        }

        /// <summary>
        /// Returns a new array on each call, so callers cannot change the stored list.
        /// </summary>
        public Position[] ToRawPath() => _path.ToArray();

        public override string ToString() => "FallPath{path=" + string.Join(", ", _path) + "}";

        private ArgumentException CreateTargetEqualsException(string argumentName) => new ArgumentException(
            "Provided toPosition is equal to fromPosition!", argumentName);
    }
}
