/*
 * Unique state-context flag, so at most one entity holds it. It implements IFieldInputLock,
 * IAffectFieldComponent and IFieldFallLock together, which places it in all three lock groups.
 */
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor
{
    [StateAttribute]
    [Unique]
    public class ConveyorActiveComponent : IFieldInputLock,
        IAffectFieldComponent,
        IFieldFallLock
    {
        public override string ToString()
        {
            return "ConveyorActive";
        }
    }
}
