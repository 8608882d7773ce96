/*
 * Serializable game-context element component that adds an isClockwise flag to
 * ElementDataComponent. ToString prints it as Conveyor{True} or Conveyor{False}.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor
{
    [Serializable]
    [GameAttribute]
    public class ConveyorComponent : ElementDataComponent
    {
        public bool isClockwise;

        public override string ToString()
        {
            return "Conveyor{" + isClockwise + "}";
        }
    }
}
