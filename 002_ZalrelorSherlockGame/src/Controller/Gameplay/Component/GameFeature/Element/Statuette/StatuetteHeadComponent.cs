/*
 * Serializable game-context element component that adds a Direction2D to ElementDataComponent.
 * ToString prints it as StatuetteHead{direction=...}.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette
{
    [Serializable]
    [GameAttribute]
    public class StatuetteHeadComponent : ElementDataComponent
    {
        public Direction2D direction;

        public override string ToString()
        {
            return $"StatuetteHead{{direction={direction}}}";
        }
    }
}
