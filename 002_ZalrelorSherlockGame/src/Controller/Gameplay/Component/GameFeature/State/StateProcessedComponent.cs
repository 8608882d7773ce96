/*
 * Unique State-context flag without data, handled by Entitas as one context-wide marker.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State
{
    [State, Unique]
    public class StateProcessedComponent : IComponent
    {
        public override string ToString() => $"StateProcessed";
    }
}
