/*
 * Adapts an IsoTools IsoObject to the IIsoObject interface by forwarding position and size. It
 * also converts screen offsets to iso space through the object's IsoWorld.
 */
using System;
using IsoTools;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public class UnityIsoObject : IIsoObject
    {
        private readonly IsoObject _isoObject;

        public UnityIsoObject([NotNull] IsoObject isoObject)
        {
            if (isoObject == null)
                throw new ArgumentNullException(nameof(isoObject));
            _isoObject = isoObject;
        }

        public Vector3 position
        {
            get => _isoObject.position;
            set => _isoObject.position = value;
        }

        public Vector3 size
        {
            get => _isoObject.size;
            set => _isoObject.size = value;
        }

        public IsoObject component => _isoObject;

        public Vector3 ScreenToIso(Vector2 pos)
        {
            var isoWorld = _isoObject.isoWorld;
            // Both conversions throw when the object is not attached to an IsoWorld.
            if (isoWorld == null) throw new InvalidOperationException("IsoWorld is null");
            return isoWorld.ScreenToIso(pos);
        }

        public float ScreenZToIso(float z)
        {
            var isoWorld = _isoObject.isoWorld;
            if (isoWorld == null) throw new InvalidOperationException("IsoWorld is null");
            // Height is the screen z measured in tile units, so z 3 with a tile height of 1.5
            // gives 2.
            return z / isoWorld.tileHeight;
        }
    }
}
