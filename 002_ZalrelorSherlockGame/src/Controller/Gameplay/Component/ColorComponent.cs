using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    /// <summary>
    /// Serializable element data: the color by which elements match.
    /// </summary>
    [Serializable]
    [GameAttribute]
    [StateAttribute]
    public class ColorComponent : ElementDataComponent
    {
        public ElementColor value;

        public override string ToString()
        {
            return $"Color{{{value}}}";
        }
    }
}
