/*
 * Enumerates two handle modes with explicit values 0 and 1.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.BezierCurves
{
    public enum HandleType
    {
        Connected = 0,
        Broken = 1
    }
}
