using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GameElementViewCreationLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "GameElementViewCreationLocked";
        }
    }
}
