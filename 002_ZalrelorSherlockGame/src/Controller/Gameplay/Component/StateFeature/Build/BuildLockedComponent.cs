/*
 * Data-less State-context flag component, printed as BuildLocked.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build
{
    [State]
    public class BuildLockedComponent : IComponent
    {
        public override string ToString() =>
            $"BuildLocked";
    }
}
