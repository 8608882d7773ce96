using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Animation
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class AnimatedViewComponent : IComponent
    {
        public IGameplayAnimatedView value;

        public override string ToString()
        {
            return $"AnimatedView{{{this.value.GetDefaultStringRepresentation()}}}";
        }
    }
}
