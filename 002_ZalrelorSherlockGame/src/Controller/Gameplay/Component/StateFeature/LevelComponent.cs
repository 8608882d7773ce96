using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature
{
    [StateAttribute]
    [Unique]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class LevelComponent : IComponent
    {
        public int value;
        
        public override string ToString()
        {
            return $"Level{{{this.value}}}";
        }
    }
}
