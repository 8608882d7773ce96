/*
 * Serializable key point of a Bezier curve that stores a position and two handle positions. All
 * three are set in the inspector and exposed only through getters.
 */
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    /// <summary>
    /// Key point of a BezierCurve3D.
    /// </summary>
    [Serializable]
    public class BezierPoint3D
    {
        /// <summary>
        /// There are no setters, so these values change only through serialization, such as
        /// inspector edits or loading the scene or prefab.
        /// </summary>
        [SerializeField] private Vector3 _position;
        [SerializeField] private Vector3 _leftHandlePosition;
        [SerializeField] private Vector3 _rightHandlePosition;

        public Vector3 Position
        {
            get { return _position; }
        }

        public Vector3 LeftHandlePosition
        {
            get { return _leftHandlePosition; }
        }

        public Vector3 RightHandlePosition
        {
            get { return _rightHandlePosition; }
        }
    }
}
