using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// An object that can move in the iso space.
    /// By default, the pivot is located at the global zero point.
    /// </summary>
    public interface IIsoMovable
    {
        /// <summary>
        /// Position in iso space, not screen or world space.
        /// </summary>
        Vector3 isoPosition { get; set; }
    }
}
