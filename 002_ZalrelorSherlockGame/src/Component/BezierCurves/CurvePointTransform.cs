/*
 * Pairs a position with a rotation in one value type, so a point on a curve carries both together.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    public struct CurvePointTransform
    {
        public Vector3 position;
        public Quaternion rotation;

        public CurvePointTransform(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
