/*
 * Unique data-less flag in the State context, which Entitas treats as a single context-wide
 * switch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Accumulate
{
    [State, Unique]
    public class AccumulateActivationComponent : IComponent
    {
        public override string ToString() =>
            $"AccumulateActivation";
    }
}
