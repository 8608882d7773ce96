/*
 * Contract for an object with a readable and writable Vector3 size.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public interface ISizeObject
    {
        Vector3 size { get; set; }
    }
}
