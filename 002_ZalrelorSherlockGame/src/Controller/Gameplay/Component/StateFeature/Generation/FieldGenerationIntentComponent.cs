/*
 * Unique data-less State-context flag, which Entitas generates as one context-wide switch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Generation
{
    [State, Unique]
    public class FieldGenerationIntentComponent : IComponent
    {
        public override string ToString() =>
            $"FieldGenerationIntent";
    }
}
