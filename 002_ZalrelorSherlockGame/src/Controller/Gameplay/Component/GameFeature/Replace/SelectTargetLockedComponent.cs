/*
 * State-context component that derives from IElementLockedComponent without adding fields.
 * ToString gives its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
    [State]
    public class SelectTargetLockedComponent : IElementLockedComponent
    {
        public override string ToString() =>
            $"SelectTargetLocked";
    }
}
