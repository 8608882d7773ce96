/*
 * Fills a caller-supplied list with the grid cells around a center cell, leaving out the center
 * itself. It clamps a square box of side 2*radius+1 to the field, scans it row by row, and keeps
 * the cells for which Position.IsInsideCircle returns true.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    public static class PositionUtil
    {
        public static void GetRadialPositions([NotNull] List<Position> positions, Position center, int radius, int fieldWidth, int fieldHeight)
        {
            if (positions == null)
            {
                throw new ArgumentNullException(nameof(positions));
            }

            // Earlier contents are dropped, so one list can be reused across calls.
            positions.Clear();

            var x0 = center.x;
            var y0 = center.y;
            // Example: center x=1, radius 2, fieldWidth 5 gives xx0=-1 clamped to 0 and xx1=3, so
            // columns 0..3.
            var xx0 = x0 - radius;
            if (xx0 < 0)
            {
                xx0 = 0;
            }

            var xx1 = x0 + radius;
            if (xx1 >= fieldWidth)
            {
                xx1 = fieldWidth - 1;
            }

            var yy0 = y0 - radius;
            if (yy0 < 0)
            {
                yy0 = 0;
            }

            var yy1 = y0 + radius;
            if (yy1 >= fieldHeight)
            {
                yy1 = fieldHeight - 1;
            }

            // Results come out ordered by ascending y, then ascending x.
            for (var y = yy0; y <= yy1; y++)
            {
                for (var x = xx0; x <= xx1; x++)
                {
                    if (y == y0 && x == x0)
                    {
                        continue;
                    }

                    var pos = new Position(x, y);
                    if (pos.IsInsideCircle(center, radius))
                    {
                        positions.Add(pos);
                    }
                }
            }
        }
    }
}
