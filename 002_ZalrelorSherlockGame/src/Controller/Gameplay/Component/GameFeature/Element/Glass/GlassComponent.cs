/*
 * Serializable game-context element component with no fields of its own. It implements
 * IGlassComponent on top of ElementDataComponent.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Glass
{
    [Serializable]
    [GameAttribute]
    public class GlassComponent : ElementDataComponent, IGlassComponent
    {
        public override string ToString()
        {
            return "Glass";
        }
    }
}
