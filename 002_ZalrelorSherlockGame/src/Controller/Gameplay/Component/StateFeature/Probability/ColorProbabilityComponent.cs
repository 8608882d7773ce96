using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Support.Random;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Probability
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class ColorProbabilityComponent : IComponent
    {
        public IProbabilitySet value;
        
        public override string ToString()
        {
            return $"ColorProbability{{{this.value?.ToString() ?? "null"}}}";
        }
    }
}
