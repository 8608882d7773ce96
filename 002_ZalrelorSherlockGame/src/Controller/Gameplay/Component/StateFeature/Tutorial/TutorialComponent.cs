using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Tutorial
{
    [StateAttribute]
    [Unique]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class TutorialComponent : IComponent
    {
        public bool isStepInProgress;

        public override string ToString()
        {
            return $"Tutorial{{isStepInProgress={this.isStepInProgress}, }}";
        }
    }
}
