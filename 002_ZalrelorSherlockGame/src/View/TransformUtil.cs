/*
 * Converts between an isometric yaw angle and a rotation made of a fixed X tilt applied over a Y
 * turn. It also turns a 2D direction into such a yaw.
 */
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public static class TransformUtil
    {
        public const float ISOMETRIC_ANGLE_X = -26.5f;
        public const float ISOMETRIC_ANGLE_Y = 45f;

        private static Quaternion? _isoRotationX;
        private static Quaternion isoRotationX =>
            _isoRotationX ??
            (_isoRotationX = Quaternion.Euler(Vector3.right * ISOMETRIC_ANGLE_X)).Value;

        public static float IsoPointsTo3DRotation(Vector3 currentPosition, Vector3 toPosition)
        {
            var direction = (toPosition - currentPosition).normalized;
            // For example, a direction of (1,0) gives 45, and a direction of (0,1) gives -90 + 45
            // = -45.
            return -(Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x)) + ISOMETRIC_ANGLE_Y;
        }

        /// <summary>
        /// For the isoObject which rotation was changed.
        /// </summary>
        public static Quaternion RotationByIsoAngle(float angleY)
        {
            return
                isoRotationX *
                Quaternion.Euler(Vector3.up * angleY);
        }

        /// <summary>
        /// Iso angle by rotation quaternion.
        /// </summary>
        public static float IsoAngleByRotation(Quaternion value)
        {
            // Removing the tilt leaves only the Y turn. Because eulerAngles reports y in 0..360,
            // RotationByIsoAngle(-45) reads back as 315.
            return (float) Math.Round((Quaternion.Inverse(isoRotationX) *
                          value).eulerAngles.y);
        }
    }
}
