/*
 * Contract for an object with a readable and writable Vector3 position.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public interface IPositionObject
    {
        Vector3 position { get; set; }
    }
}
