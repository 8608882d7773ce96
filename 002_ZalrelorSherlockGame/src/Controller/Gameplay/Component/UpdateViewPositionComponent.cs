using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    [GameAttribute]
#if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
#endif
    public class UpdateViewPositionComponent : IComponent
    {
        public override string ToString()
        {
            return "UpdateViewPosition";
        }
    }
}
