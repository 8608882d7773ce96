using Zalrelor.Sherlock.Game.View.Iso;
using IsoTools;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Object in iso world.
    /// </summary>
    public interface IIsoObject
    {
        /// <summary>
        /// Top left corner
        /// </summary>
        Vector3 position { get; set; }

        /// <summary>
        /// The underlying IsoTools IsoObject this wrapper drives.
        /// </summary>
        IsoObject component { get; }
        Vector3 size { get; set; }

        /// <summary>
        /// Turns a screen point into iso coordinates for this object.
        /// </summary>
        Vector3 ScreenToIso(Vector2 position);
        /// <summary>
        /// Turns a screen depth into iso units.
        /// </summary>
        float ScreenZToIso(float z);
    }
}
