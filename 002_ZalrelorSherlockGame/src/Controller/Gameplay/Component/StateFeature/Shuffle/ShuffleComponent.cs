using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle
{
    [StateAttribute]
    [Unique]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class ShuffleComponent : IComponent, IFieldInputLock, IAffectFieldComponent, IFieldFallLock
    {
        public override string ToString()
        {
            return "Shuffle";
        }
    }
}
