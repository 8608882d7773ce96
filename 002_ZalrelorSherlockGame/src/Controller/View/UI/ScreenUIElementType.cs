using System;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    /// <summary>
    /// Вид UI элемента.
    /// </summary>
    [Flags]
    public enum ScreenUIElementType
    {
        /// <summary>
        /// Flags enum: the values are powers of two so they can be combined. For example, Top |
        /// Bottom gives 3.
        /// </summary>
        None = 0,
        LocationScreenTop = 1,
        LocationScreenBottom = 2
    }
}
