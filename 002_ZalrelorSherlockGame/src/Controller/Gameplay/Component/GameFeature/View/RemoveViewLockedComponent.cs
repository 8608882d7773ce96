/*
 * Data-less flag component in the View context, printed as RemoveViewLocked.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View
{
    [View]
    public class RemoveViewLockedComponent : IComponent
    {
        public override string ToString() =>
            $"RemoveViewLocked";
    }
}
