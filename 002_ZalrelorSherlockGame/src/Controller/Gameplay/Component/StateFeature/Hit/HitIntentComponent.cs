using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hit
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class HitIntentComponent : IComponent
    {
        public Position position;
        
        public override string ToString()
        {
            return $"HitIntent{{{this.position}}}";
        }
    }
}
