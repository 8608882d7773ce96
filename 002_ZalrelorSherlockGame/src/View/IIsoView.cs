/*
 * Adds to IView and IIsoMovable the rotation flags, iso size, facing direction and containing iso
 * object.
 */
using Zalrelor.Sherlock.Game.View.Iso;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// View in the iso world
    /// </summary>
    public interface IIsoView : IView, IIsoMovable
    {
        bool isRotatable { get; }
        bool isUpOnlyRotatable { get; }
        bool isIsoObject { get; }
        Vector3 isoSize { get; }

        IsoDirection isoDirection { get; set; }
        IIsoObject container { get; set; }

        /// <summary>
        /// With no argument, the Y angle is TransformUtil.ISOMETRIC_ANGLE_Y.
        /// </summary>
        void SetIsoRotation(float angleY = TransformUtil.ISOMETRIC_ANGLE_Y);
    }
}
