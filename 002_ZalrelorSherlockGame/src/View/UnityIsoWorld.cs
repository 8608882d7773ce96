/*
 * Adapts an IsoTools IsoWorld to the game's IIsoWorld interface. Tile metrics and screen/iso
 * conversions are forwarded to the wrapped world. GetDirection turns the screen-space offset
 * between two iso points into an angle and picks an IsoDirection from it. An implicit conversion
 * lets an IsoWorld be passed wherever a UnityIsoWorld is expected.
 */
using System;
using Zalrelor.Sherlock.Game.View.Iso;
using JetBrains.Annotations;
using IsoTools;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public class UnityIsoWorld : IIsoWorld
    {
        private readonly IsoWorld _isoWorld;

        public UnityIsoWorld([NotNull] IsoWorld isoWorld)
        {
            if (isoWorld == null) throw new ArgumentNullException(nameof(isoWorld));
            _isoWorld = isoWorld;
        }

        public IsoWorld world => _isoWorld;

        public float tileSize => _isoWorld != null ? _isoWorld.tileSize : 0;

        public float tileRatio => _isoWorld != null ? _isoWorld.tileRatio : 0;

        public Vector3 ScreenToIso(Vector2 pos) => _isoWorld.ScreenToIso(pos);

        public Vector2 IsoToScreen(Vector3 isoPosition) => _isoWorld.IsoToScreen(isoPosition);

        public IsoDirection GetDirection(Vector3 fromPoint, Vector3 toPoint)
        {
            // Both points are projected to screen space first, so the direction matches what is
            // seen on screen rather than iso axes.
            var fromPointScreen = IsoToScreen(fromPoint);
            var toPointScreen = IsoToScreen(toPoint) - fromPointScreen;
            // Atan2 measures counter-clockwise from screen +x. Negating it and adding 90 measures
            // clockwise from screen up. For example, a delta of (0,1) gives 90, then -90+90 = 0. A
            // delta of (1,0) gives 0, then 90.
            var angle = -(Mathf.Rad2Deg * Mathf.Atan2(toPointScreen.y, toPointScreen.x)) + 90.0f;

            return IsoDirectionUtil.ByAngle(angle);
        }

        /// <summary>
        /// Goes through the constructor, so converting a null IsoWorld throws
        /// ArgumentNullException.
        /// </summary>
        public static implicit operator UnityIsoWorld(IsoWorld isoWorldComponent) => new UnityIsoWorld(isoWorldComponent);
    }
}
