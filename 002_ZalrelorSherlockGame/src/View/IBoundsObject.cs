/*
 * Contract for an object that reports its bounds as a Unity Rect.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public interface IBoundsObject
    {
        Rect GetBounds();
    }
}
