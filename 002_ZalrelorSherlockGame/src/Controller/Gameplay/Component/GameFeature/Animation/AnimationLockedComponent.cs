/*
 * Data-less marker in the game, state and view contexts. It implements IAffectFieldComponent,
 * which groups it with the other field-affecting markers.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation
{
    [GameAttribute]
    [StateAttribute]
    [ViewAttribute]
    public class AnimationLockedComponent : IAffectFieldComponent
    {
        public override string ToString()
        {
            return "AnimationLocked";
        }
    }
}
