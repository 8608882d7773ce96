using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Field points as cells.
    /// </summary>
    public static class Vector2Extension
    {
        /// <summary>
        /// The nearest cell to a point in field coordinates, e.g. (2.6, 3.4) is cell (3, 3).
        /// </summary>
        public static Position ToPosition(this Vector2 value)
        {
            return new Position(Mathf.RoundToInt(value.x), Mathf.RoundToInt(value.y));
        }
    }
}
