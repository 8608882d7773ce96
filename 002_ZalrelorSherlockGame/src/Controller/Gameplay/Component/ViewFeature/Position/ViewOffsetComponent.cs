using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Position
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class ViewOffsetComponent : IComponent
    {
        public Vector2 cellOffset;

        public override string ToString()
        {
            return $"ViewOffset{{{cellOffset}}}";
        }
    }
}
