using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lightning
{
    [StateAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class LightningFlyComponent : IComponent
    {
        public override string ToString()
        {
            return "LightningFly";
        }
    }
}
