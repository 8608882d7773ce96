using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature
{
    [StateAttribute]
    [Unique]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class AvailablePlayerActionComponent : IComponent
    {
        public int primaryTargetId;
        public int secondaryTargetId;

        public int[] matchedElementIds;

        public override string ToString()
        {
            return
                $"AvailablePlayerAction{{primaryTargetId={this.primaryTargetId}, secondaryTargetId={this.secondaryTargetId}, matchedElementIds={this.matchedElementIds.GetStringRepresentation()}}}";
        }
    }
}
