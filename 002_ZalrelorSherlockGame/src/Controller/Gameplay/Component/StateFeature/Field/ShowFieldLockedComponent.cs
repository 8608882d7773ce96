/*
 * Data-less State-context flag component, printed as ShowFieldLocked.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field
{
    [State]
    public class ShowFieldLockedComponent : IComponent
    {
        public override string ToString() =>
            $"ShowFieldLocked";
    }
}
