using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Goals
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GoalElementComponent : IComponent
    {
        public int goalIndex;
        
        public override string ToString()
        {
            return $"GoalElement{{{goalIndex}}}";
        }
    }
}
