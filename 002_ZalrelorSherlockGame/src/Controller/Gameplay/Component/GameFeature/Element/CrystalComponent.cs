/*
 * Serializable game-context element component that adds no fields to ElementDataComponent.
 * ToString prints its name.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [Serializable]
    [GameAttribute]
    public class CrystalComponent : ElementDataComponent
    {
        public override string ToString()
        {
            return "Crystal";
        }
    }
}
