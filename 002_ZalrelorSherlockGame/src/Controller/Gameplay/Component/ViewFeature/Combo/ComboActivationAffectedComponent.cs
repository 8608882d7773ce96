using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Combo
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class ComboActivationAffectedComponent : IComponent
    {
        public override string ToString()
        {
            return "ComboActivationAffected";
        }
    }
}
