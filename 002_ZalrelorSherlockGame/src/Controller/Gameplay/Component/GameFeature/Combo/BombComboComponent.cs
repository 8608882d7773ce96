/*
 * Serializable combo component for the game and state contexts. It adds no fields to
 * ElementDataComponent and implements IComboComponent, like the other combo kinds.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo
{
    [Serializable]
    [GameAttribute]
    [StateAttribute]
    public class BombComboComponent : ElementDataComponent, IComboComponent
    {
        public override string ToString()
        {
            return "BombCombo";
        }
    }
}
