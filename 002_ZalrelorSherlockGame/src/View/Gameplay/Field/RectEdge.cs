using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
    /// <summary>
    /// Edge of a field cell. Ids are single bits, so two edges combine into a corner key. Rows grow
    /// downward: the cell above has y - 1.
    /// </summary>
    public sealed class RectEdge
    {
        public static readonly RectEdge top = new RectEdge(1, true, 0, -1);
        public static readonly RectEdge right = new RectEdge(2, false, 1, 0);
        public static readonly RectEdge bottom = new RectEdge(4, true, 0, 1);
        public static readonly RectEdge left = new RectEdge(8, false, -1, 0);

        public readonly int id;

        /// <summary>
        /// True for the top and bottom edges, which run along x.
        /// </summary>
        public readonly bool isHorizontal;

        private readonly int _dx;
        private readonly int _dy;

        private RectEdge(int id, bool isHorizontal, int dx, int dy)
        {
            this.id = id;
            this.isHorizontal = isHorizontal;
            _dx = dx;
            _dy = dy;
        }

        /// <summary>
        /// The cell that lies the given number of cells beyond this edge.
        /// </summary>
        public Position OffsetPoint(Position point, int distance)
        {
            return new Position(point.x + _dx * distance, point.y + _dy * distance);
        }
    }
}
