/*
 * Data-less marker registered in both the game and state contexts. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Destroy
{
    [GameAttribute]
    [StateAttribute]
    public class DestroyLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "DestroyLocked";
        }
    }
}
