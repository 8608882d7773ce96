using UnityEngine;

namespace Zalrelor.Sherlock.Game.Util
{
    /// <summary>
    /// Plane geometry on the XY plane; z is ignored.
    /// </summary>
    public static class GeometryUtil
    {
        /// <summary>
        /// Direction from one point to another in degrees, counter-clockwise from +X, in
        /// (-180, 180]: straight up is 90.
        /// </summary>
        public static float GetAngleXY(Vector3 from, Vector3 to)
        {
            return Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// True when segment a1-a2 crosses segment b1-b2, ends included; the crossing point goes
        /// to intersection (z of a1). Parallel segments never cross.
        /// </summary>
        public static bool LineSegmentsIntersection(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2,
            out Vector3 intersection)
        {
            intersection = Vector3.zero;

            var ax = a2.x - a1.x;
            var ay = a2.y - a1.y;
            var bx = b2.x - b1.x;
            var by = b2.y - b1.y;

            var denominator = ax * by - ay * bx;
            if (denominator == 0f)
                return false;

            var cx = b1.x - a1.x;
            var cy = b1.y - a1.y;

            // Fractions along each segment at which the lines meet.
            var t = (cx * by - cy * bx) / denominator;
            var u = (cx * ay - cy * ax) / denominator;
            if (t < 0f || t > 1f || u < 0f || u > 1f)
                return false;

            intersection = new Vector3(a1.x + t * ax, a1.y + t * ay, a1.z);
            return true;
        }
    }
}
