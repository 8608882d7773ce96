/*
 * A scene point, shown as an iso view, that carries a target rotation and an optional serialized
 * list of further points, exposed through IMovePoint. Disposal resets the rotation to identity and
 * releases the path field. ToString prints the rotation with a fixed number format.
 */
using System;
using System.Globalization;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Scene
{
    /// <summary>
    /// Точка движения.
    /// </summary>
    public class MovePoint : IsoView, IMovePoint
    {
        [SerializeField]
        private MovePointArrayField _path;

        [SerializeField]
        private Quaternion _destRotation = Quaternion.identity;
        public Quaternion destRotation
        {
            get => _destRotation;
            set => _destRotation = value;
        }

        /// <summary>
        /// Null when no path field was serialized, and after disposal.
        /// </summary>
        public IMovePoint[] path => _path?.values;

        public override string ToString()
        {
            return "MovePoint{" +
                   "name=" + name +
                   ",destRotation=" + QuaternionToString(destRotation) +
                   "}";
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            _destRotation = Quaternion.identity;
            _path?.Dispose();
            _path = null;
        }

        /// <summary>
        /// A fresh NumberFormatInfo has culture-independent defaults, so the parts print the same
        /// on any thread culture, e.g. (0, 0, 0, 1) for identity.
        /// </summary>
        private static string QuaternionToString(Quaternion value)
        {
            var ni = new NumberFormatInfo();
            ni.CurrencyDecimalSeparator = ".";
            return "(" + value.x.ToString(ni) + ", " +
                   value.y.ToString(ni) + ", " +
                   value.z.ToString(ni) + ", " +
                   value.w.ToString(ni) + ")";
        }
    }

    [Serializable]
    public class MovePointArrayField : SerializableArrayField<MovePoint, IMovePoint>
    {
    }
}
