/*
 * Flag component registered in both the Game and View contexts, carrying no data.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow
{
    [Game, View]
    public class FollowerComponent : IComponent
    {
        public override string ToString() =>
            $"Follower";
    }
}
