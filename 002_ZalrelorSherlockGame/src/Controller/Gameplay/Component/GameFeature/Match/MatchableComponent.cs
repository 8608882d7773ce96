/*
 * Game-context marker component with no data. ToString prints its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    [GameAttribute]
    public class MatchableComponent : IComponent
    {
        public override string ToString()
        {
            return "Matchable";
        }
    }
}
