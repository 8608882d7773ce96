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
    public class ViewPositionComponent : IComponent
    {
        public Vector3 position;

        public override string ToString()
        {
            return $"ViewPosition{{{this.position}}}";
        }
    }
}
