// Stand-in for SettlersEngine's A* path finder: a small working replacement written from the
// calls that the game makes on it. It searches a grid of nodes, moving to the eight neighbours of
// a cell (a diagonal step costs the square root of two and cuts no corner), through the nodes that
// are walkable.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SettlersEngine
{
    /// <summary>A cell of the grid; TUserContext is handed to IsWalkable as it is.</summary>
    public interface IPathNode<TUserContext>
    {
        bool IsWalkable(TUserContext inContext);
    }

    public class SpatialAStar<TPathNode, TUserContext> where TPathNode : IPathNode<TUserContext>
    {
        private static readonly float Diagonal = (float)Math.Sqrt(2);

        private readonly TPathNode[,] _grid;

        public SpatialAStar(TPathNode[,] inGrid)
        {
            _grid = inGrid ?? throw new ArgumentNullException(nameof(inGrid));
        }

        /// <summary>
        /// The nodes from start to end, both included, along a shortest path; null when no path
        /// joins them. The points are cell indexes; one outside the grid throws
        /// IndexOutOfRangeException.
        /// </summary>
        public LinkedList<TPathNode> Search(Vector2 inStartNode, Vector2 inEndNode, TUserContext inUserContext)
        {
            var start = new Cell((int)inStartNode.x, (int)inStartNode.y);
            var end = new Cell((int)inEndNode.x, (int)inEndNode.y);
            // Reading the nodes throws IndexOutOfRangeException for a point outside the grid.
            _ = _grid[start.x, start.y];
            if (!_grid[end.x, end.y].IsWalkable(inUserContext)) return null;

            var width = _grid.GetLength(0);
            var height = _grid.GetLength(1);
            var cost = new Dictionary<Cell, float> { [start] = 0 };
            var cameFrom = new Dictionary<Cell, Cell>();
            var closed = new HashSet<Cell>();
            var open = new PriorityQueue<Cell, float>();
            open.Enqueue(start, Heuristic(start, end));

            while (open.TryDequeue(out var current, out _))
            {
                if (!closed.Add(current)) continue;

                if (current.Equals(end)) return BuildPath(cameFrom, end);

                for (var dx = -1; dx <= 1; dx++)
                {
                    for (var dy = -1; dy <= 1; dy++)
                    {
                        if (dx == 0 && dy == 0) continue;

                        var next = new Cell(current.x + dx, current.y + dy);
                        if (next.x < 0 || next.y < 0 || next.x >= width || next.y >= height) continue;
                        if (closed.Contains(next) || !_grid[next.x, next.y].IsWalkable(inUserContext)) continue;
                        // A diagonal step may not cut the corner of a cell that can't be walked.
                        if (dx != 0 && dy != 0 && (!_grid[current.x + dx, current.y].IsWalkable(inUserContext)
                                                   || !_grid[current.x, current.y + dy].IsWalkable(inUserContext))) continue;

                        var nextCost = cost[current] + (dx != 0 && dy != 0 ? Diagonal : 1f);
                        if (cost.TryGetValue(next, out var known) && known <= nextCost) continue;

                        cost[next] = nextCost;
                        cameFrom[next] = current;
                        open.Enqueue(next, nextCost + Heuristic(next, end));
                    }
                }
            }

            return null;
        }

        private LinkedList<TPathNode> BuildPath(Dictionary<Cell, Cell> cameFrom, Cell end)
        {
            var path = new LinkedList<TPathNode>();
            var cell = end;
            path.AddFirst(_grid[cell.x, cell.y]);
            while (cameFrom.TryGetValue(cell, out cell))
                path.AddFirst(_grid[cell.x, cell.y]);
            return path;
        }

        /// <summary>The length of the shortest way with no obstacle (octile distance).</summary>
        private static float Heuristic(Cell from, Cell to)
        {
            var dx = Math.Abs(from.x - to.x);
            var dy = Math.Abs(from.y - to.y);
            return Math.Max(dx, dy) + (Diagonal - 1) * Math.Min(dx, dy);
        }

        private struct Cell : IEquatable<Cell>
        {
            public readonly int x;
            public readonly int y;

            public Cell(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            public bool Equals(Cell other) => x == other.x && y == other.y;

            public override bool Equals(object obj) => obj is Cell other && Equals(other);

            public override int GetHashCode() => x * 397 ^ y;
        }
    }
}
