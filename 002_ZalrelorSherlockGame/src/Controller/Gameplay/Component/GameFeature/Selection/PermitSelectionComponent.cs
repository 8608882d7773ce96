/*
 * Data-less Game-context flag that marks an entity by its presence.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection
{
    [Game]
    public class PermitSelectionComponent : IComponent
    {
        public override string ToString() => "PermitSelection";
    }
}
