/*
 * Game-context component that stores a single int element id. ToString prints it inside braces as
 * FollowLink{id}.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Follow
{
    [Game]
    public class FollowLinkComponent : IComponent
    {
        public int elementId;

        public override string ToString() =>
            $"FollowLink{{" + this.elementId + "}";
    }
}
