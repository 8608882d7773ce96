/*
 * Holds one key point of a Bezier path: a position, a left and a right handle vector, and a handle
 * style. BezierCurve uses the right handle as the outgoing control of a segment and the left
 * handle as the incoming one. The two handle setters mirror each other only in Connected style,
 * while position is a plain stored value.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    public class BezierPoint
    {
        private HandleType _handleType;
        public HandleType handleStyle
        {
            get { return _handleType; }
            set { _handleType = value; }
        }

        public Vector3 position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Vector3 leftControl
        {
            get { return _leftControl; }
            set
            {
                _leftControl = value;
                // In Connected mode every handle write sets the other handle to the negated vector;
                // changing handleStyle alone leaves both handles as they are.
                if (_handleType == HandleType.Connected)
                {
                    _rightControl = -value;
                }
            }
        }

        public Vector3 rightControl
        {
            get { return _rightControl; }
            set
            {
                _rightControl = value;
                if (_handleType == HandleType.Connected)
                {
                    _leftControl = -value;
                }
            }
        }

        /// <summary>
        /// Lists the style, the position and both handles in one line, for logging.
        /// </summary>
        public override string ToString()
        {
            return "BezierPoint{" +
                    "handleStyle=" + handleStyle +
                    ", position=" + position +
                    ", leftControl=" + leftControl +
                    ", rightControl=" + rightControl +
                    "}";
        }

        private Vector3 _position = Vector3.zero;
        /// <summary>
        /// The defaults are already exact negations of each other, which matches what Connected
        /// style would produce.
        /// </summary>
        private Vector3 _leftControl = new Vector3(-0.5f, 0, 0);
        private Vector3 _rightControl = new Vector3(0.5f, 0, 0);
    }
}
