using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Base view: display control plus entity-bound disposal, position and rotation.
    /// </summary>
    [PublicAPI]
    public interface IView : IDisplayBehaviour, IDisposableEntityBehaviour
    {
        /// <summary>
        /// For stage view in isometric worlds it is global zero point
        /// </summary>
        /// <seealso cref="IsoWorldComponent.worldPositionOffset"/>
        Vector3 position { get; set; }

        /// <summary>
        /// World rotation of the view.
        /// </summary>
        Quaternion rotation { get; set; }
    }
}
