using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Idle
{
    [ViewAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class FieldViewActiveComponent : IComponent
    {
        public override string ToString()
        {
            return "FieldViewActive";
        }
    }
}
