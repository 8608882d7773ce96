/*
 * State-context flag component with no fields, printed as WaitShowFieldLock.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field
{
    [State]
    public class WaitShowFieldLockComponent : IComponent
    {
        public override string ToString() =>
            $"WaitShowFieldLock";
    }
}
