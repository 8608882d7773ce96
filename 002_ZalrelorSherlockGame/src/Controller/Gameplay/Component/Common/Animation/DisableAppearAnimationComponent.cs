/*
 * Marker component with no data, registered in both the game and state contexts.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common.Animation
{
    [GameAttribute]
    [StateAttribute]
    public class DisableAppearAnimationComponent : IComponent
    {
        public override string ToString()
        {
            return "DisableAppearAnimation";
        }
    }
}
