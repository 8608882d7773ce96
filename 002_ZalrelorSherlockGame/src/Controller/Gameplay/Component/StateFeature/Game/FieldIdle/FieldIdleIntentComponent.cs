/*
 * Unique data-less State-context flag, which Entitas exposes as a single context-wide switch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle
{
    [State, Unique]
    public class FieldIdleIntentComponent : IComponent
    {
        public override string ToString() =>
            $"FieldIdleIntent";
    }
}
