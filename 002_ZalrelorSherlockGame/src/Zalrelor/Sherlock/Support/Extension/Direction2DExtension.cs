/*
 * Turns a four-way direction into a rotation angle in degrees and a unit or scaled offset vector
 * in the XY plane.
 */
using Zalrelor.Sherlock.Support.Enum;
using UnityEngine;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class Direction2DExtension
    {
        public static float GetAngleDegrees(this Direction2D direction)
        {
            // The integer value times 90, wrapped at 360: a value of 2 gives 180, and a value of 4
            // gives 0.
            return (int)direction * 90 % 360;
        }

        /// <summary>
        /// Builds a vector along one axis with the given length: Top with offset 2 gives (0, 2, 0).
        /// Any other value, None included, leaves x and y at 0 and gives a zero vector.
        /// </summary>
        public static Vector3 ToOffset(this Direction2D direction, float offset = 1)
        {
            float x = 0;
            float y = 0;
            switch (direction)
            {
                case Direction2D.Top: y = +offset; break;
                case Direction2D.Left: x = -offset; break;
                case Direction2D.Bottom: y = -offset; break;
                case Direction2D.Right: x = offset; break;
            }
            return new Vector3(x, y, 0);
        }
    }
}
