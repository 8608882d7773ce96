/*
 * Game-context flag component with no data. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Collect
{
    [GameAttribute]
    public class ReachBottomCollectComponent : IComponent
    {
        public override string ToString()
        {
            return "ReachBottomCollect";
        }
    }
}
