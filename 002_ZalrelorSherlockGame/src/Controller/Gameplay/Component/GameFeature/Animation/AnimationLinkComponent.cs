/*
 * Game- and state-context component that stores the integer id of an animation entity, linking the
 * carrier to that entity.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
    [GameAttribute]
    [StateAttribute]
    public class AnimationLinkComponent : IComponent
    {
        public int animationEntityId;
        
        public override string ToString()
        {
            return $"AnimationLink{{{animationEntityId}}}";
        }
    }
}
