using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component
{
    [ViewAttribute]
#if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
#endif
    public class ViewSortingGroupComponent : IComponent
    {
        public string sortingLayer;
        public int sortingOrder;

        public override string ToString()
        {
            return
                $"ViewSortingGroup{{sortingLayer={sortingLayer}, sortingOrder={sortingOrder}}}";
        }
    }
}
