/*
 * Field-less game-context flag. ToString prints its bare name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    [GameAttribute]
    public class MatchLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "MatchLocked";
        }
    }
}
