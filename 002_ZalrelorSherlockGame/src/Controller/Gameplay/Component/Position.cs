using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// A cell of the board: column x, row y. Equal cells are equal keys, so positions index
    /// entities and fill dictionaries.
    /// </summary>
    [Serializable]
    public struct Position : IEquatable<Position>
    {
        public static readonly Position zero = new Position(0, 0);
        public static readonly Position left = new Position(-1, 0);
        public static readonly Position down = new Position(0, -1);

        public int x;
        public int y;

        public Position(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// True for the four cells that share a side with this one.
        /// </summary>
        public bool IsNeighborTo(Position other)
        {
            return Math.Abs(x - other.x) + Math.Abs(y - other.y) == 1;
        }

        /// <summary>
        /// Straight-line distance between the cell centres.
        /// </summary>
        public float Distance(Position other)
        {
            var dx = x - other.x;
            var dy = y - other.y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// True when this cell lies within radius of center, the circle's edge included.
        /// </summary>
        public bool IsInsideCircle(Position center, int radius)
        {
            var dx = x - center.x;
            var dy = y - center.y;
            return dx * dx + dy * dy <= radius * radius;
        }

        public bool Equals(Position other)
        {
            return x == other.x && y == other.y;
        }

        public override bool Equals(object obj)
        {
            return obj is Position other && Equals(other);
        }

        public override int GetHashCode()
        {
            return (x * 397) ^ y;
        }

        public static bool operator ==(Position a, Position b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Position a, Position b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return $"({x}, {y})";
        }
    }
}
