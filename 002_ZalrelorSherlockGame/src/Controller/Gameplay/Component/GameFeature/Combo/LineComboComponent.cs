/*
 * Serializable combo component for the game and state contexts. It adds an effectAxis of type
 * Axis2D to ElementDataComponent and implements IComboComponent. ToString shows the axis.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [Serializable]
    [GameAttribute]
    [StateAttribute]
    public class LineComboComponent : ElementDataComponent, IComboComponent
    {
        public Axis2D effectAxis;
        
        public override string ToString()
        {
            return $"LineCombo{{effectAxis={effectAxis}}}";
        }
    }
}
