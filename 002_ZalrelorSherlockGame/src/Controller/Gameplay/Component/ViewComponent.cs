using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    [ViewAttribute]
#if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
#endif
    public class ViewComponent : IComponent
    {
        public IGameObject gameObject;

        public override string ToString()
        {
            return $"View{{{gameObject?.ToString() ?? "null"}}}";
        }
    }
}
