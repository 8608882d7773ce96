/*
 * Serializable game-context element component that extends ElementDataComponent with a blockAxis
 * of type Axis2D. ToString prints the axis.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [Serializable]
    [GameAttribute]
    public class BarrierComponent : ElementDataComponent
    {
        public Axis2D blockAxis;

        public override string ToString()
        {
            return $"Barrier{{blockAxis={blockAxis}}}";
        }
    }
}
