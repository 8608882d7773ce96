/*
 * Game-context component holding one unsigned match id. ToString prints the id in braces.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    [GameAttribute]
    public class MatchIdComponent : IComponent
    {
        public uint value;

        public override string ToString()
        {
            return $"MatchId{{{value}}}";
        }
    }
}
