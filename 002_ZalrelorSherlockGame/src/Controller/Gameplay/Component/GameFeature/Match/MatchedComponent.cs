using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    /// <summary>
    /// Game-context component that tags an entity with an unsigned matchId, the same value type
    /// that MatchIdComponent holds.
    /// </summary>
    [GameAttribute]
    public class MatchedComponent : IComponent
    {
        public uint matchId;

        public override string ToString() {
            return $"Matched{{{matchId}}}";
        }
    }
}
