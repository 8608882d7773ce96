/*
 * Game-context flag component with no fields; ToString returns its name.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection
{
    [Game]
    public class SelectableComponent : IComponent
    {

        public override string ToString() => "Selectable";
    }
}
