using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Colours as indices: None is 0 and the colours follow from 1 in their declared order.
    /// </summary>
    public static class ElementColorExtension
    {
        /// <summary>
        /// Number of ElementColor values, None included.
        /// </summary>
        public static readonly int numColors = Enum.GetValues(typeof(ElementColor)).Length;

        public static int ToIndex(this ElementColor color) => (int) color;

        public static ElementColor ToColor(this int index) => (ElementColor) index;
    }
}
