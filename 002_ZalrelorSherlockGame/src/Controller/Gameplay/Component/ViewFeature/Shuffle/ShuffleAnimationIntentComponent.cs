using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Shuffle
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class ShuffleAnimationIntentComponent : IComponent
    {
        public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position initialPos;

        public override string ToString()
        {
            return $"ShuffleAnimationIntent{{{this.initialPos}}}";
        }
    }
}
