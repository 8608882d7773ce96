using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction
{
    [StateAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class PlayerActionFilterComponent : IComponent
    {
        public PlayerActionFilter filter;

        public override string ToString()
        {
            return $"PlayerActionFilter{{{filter}}}";
        }
    }
}
