/*
 * Unique data-less State-context flag, which Entitas keeps as a single context-wide marker.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Field
{
    [State, Unique]
    public class FieldStructureChangedComponent : IComponent
    {
        public override string ToString() =>
            $"FieldStructureChanged";
    }
}
