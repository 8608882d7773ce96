using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class UILevelCompletionLockComponent : IComponent, IGameStateLockedComponent
    {
        public override string ToString()
        {
            return "UILevelCompletionLock";
        }
    }
}
