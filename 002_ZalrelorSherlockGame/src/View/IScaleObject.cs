/*
 * Contract for an object with a readable and writable Vector3 scale.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public interface IScaleObject
    {
        Vector3 scale { get; set; }
    }
}
