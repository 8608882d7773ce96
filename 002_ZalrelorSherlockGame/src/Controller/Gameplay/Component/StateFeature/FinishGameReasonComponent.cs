using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class FinishGameReasonComponent : IComponent, IGameStateDataComponent
    {
        public FinishGameReason reason; 

        public override string ToString()
        {
            return $"FinishGameReason{{{reason}}}";
        }
    }
}
