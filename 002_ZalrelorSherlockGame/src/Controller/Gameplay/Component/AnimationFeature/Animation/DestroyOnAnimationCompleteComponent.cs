/*
 * Animation-context component holding arbitrary objects. ToString joins them with commas, or
 * prints null when the array is absent.
 */
using Entitas;
using Zalrelor.Sherlock.Game.View.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation
{
    [AnimationAttribute]
    public class DestroyOnAnimationCompleteComponent : IComponent
    {
        public object[] gameObjects;
        
        public override string ToString() {
            return $"DestroyOnAnimationComplete{{{(gameObjects != null ? string.Join(", ", gameObjects) : "null")}}}";
        }
    }
}
