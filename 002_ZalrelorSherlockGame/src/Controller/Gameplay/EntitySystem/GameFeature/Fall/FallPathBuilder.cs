/*
 * Joins single downward moves into whole fall paths, keyed by the cell where each path currently
 * ends. A move that starts where an earlier one stopped extends that path instead of opening a new
 * one. The indexer reads an array snapshot of the dictionary values, which AddMove and Clear
 * discard so that it is rebuilt on the next read.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
    public class FallPathBuilder : IFallPathBuilder
    {
        private FallPath[] _values;
        private Dictionary<Position, FallPath> _paths;

        public FallPathBuilder()
        {
            _paths = new Dictionary<Position, FallPath>();
        }

        public int count => _paths.Count;

        public IFallPath this[int index]
        {
            get
            {
                var paths = _paths;
                var pathsCount = paths.Count;

                if (index < 0 || index >= pathsCount) throw new ArgumentOutOfRangeException(nameof(index));

                if (_values == null)
                {
                    _values = new FallPath[pathsCount];
                    paths.Values.CopyTo(_values, 0);
                }

                return _values[index];
            }
        }

        public void AddMove(Position fromPosition, Position toPosition)
        {
            // Each move must increase y. For example, (1,0) to (1,1) is accepted, while (1,1) to
            // (1,1) or to (1,0) throws.
            if (toPosition.y <= fromPosition.y)
            {
                throw new ArgumentException("Invalid vertical offset.", nameof(toPosition));
            }
            
            var paths = _paths;

            if (paths.ContainsKey(toPosition))
            {
                throw new ArgumentException("Invalid to position!", nameof(toPosition));
            }
            
            _values = null;

            // Re-keying by the new end lets chains build up. For example, (1,0)→(1,1) followed by
            // (1,1)→(1,3) leaves one path [(1,0),(1,1),(1,3)] under key (1,3), and count is 1.
            if (paths.TryGetValue(fromPosition, out var path))
            {
                path.Add(toPosition);

                paths.Remove(fromPosition);
                paths.Add(toPosition, path);
                
                return;
            }
            
            paths.Add(toPosition, new FallPath(fromPosition, toPosition));
        }

        public void Clear()
        {
            _paths.Clear();
            _values = null;
        }
    }
}
