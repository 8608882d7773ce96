/*
 * Serializable game-context element component that adds a crystal count to ElementDataComponent.
 * ToString prints it as Casket{n}, for example Casket{3}.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element
{
    [Serializable]
    [GameAttribute]
    public class CasketComponent : ElementDataComponent
    {
        public int numCrystals;
        
        public override string ToString()
        {
            return "Casket{" + numCrystals + "}";
        }
    }
}
