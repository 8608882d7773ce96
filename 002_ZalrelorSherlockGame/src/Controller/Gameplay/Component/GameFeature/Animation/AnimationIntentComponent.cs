/*
 * Component shared by the game and view contexts that stores a single AnimationId value. ToString
 * prints the value in braces.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
    [GameAttribute]
    [ViewAttribute]
    public class AnimationIntentComponent : Entitas.IComponent
    {
        public AnimationId animationId;
        
        public override string ToString()
        {
            return $"AnimationIntent{{{animationId}}}";
        }
    }
}
