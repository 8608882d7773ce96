/*
 * Data-less game-context marker that implements IAffectFieldComponent rather than plain
 * IComponent. ToString returns its name.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Collect
{
    [GameAttribute]
    public class CollectedComponent : IAffectFieldComponent
    {
        public override string ToString()
        {
            return "Collected";
        }
    }
}
