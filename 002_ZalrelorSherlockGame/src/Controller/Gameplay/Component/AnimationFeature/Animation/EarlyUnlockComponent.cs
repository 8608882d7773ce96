/*
 * Field-less marker in the animation context. Its presence on an entity is its only content.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation
{
    [AnimationAttribute]
    public class EarlyUnlockComponent : IComponent
    {
        public override string ToString()
        {
            return $"EarlyUnlock";
        }
    }
}
