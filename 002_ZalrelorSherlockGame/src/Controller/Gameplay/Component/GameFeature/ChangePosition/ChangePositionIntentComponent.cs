/*
 * Game-context component holding a target position and a throughTheEdge flag. ToString prints only
 * the target position.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.ChangePosition
{
    [GameAttribute]
    public class ChangePositionIntentComponent : IComponent
    {
        public Position targetPosition;
        public bool throughTheEdge;

        public override string ToString()
        {
            return $"ChangePositionIntent{{{targetPosition}}}";
        }
    }
}
