using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Field
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class HideFieldViewComponent : IComponent
    {
        public override string ToString()
        {
            return "HideFieldView";
        }
    }
}
