/*
 * Data-less game-context marker that implements IAffectFieldComponent instead of plain IComponent.
 * ToString returns its name.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match
{
    [GameAttribute]
    public class HitMatchedGridLockedComponent : IAffectFieldComponent
    {
        public override string ToString()
        {
            return "HitMatchedGridLocked";
        }
    }
}
