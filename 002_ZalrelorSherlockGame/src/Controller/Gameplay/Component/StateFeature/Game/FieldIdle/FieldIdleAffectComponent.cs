/*
 * State-context subtype of IAffectFieldComponent from the Common namespace that adds no fields.
 * ToString returns its name.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game.FieldIdle
{
    [State]
    public class FieldIdleAffectComponent : IAffectFieldComponent
    {
        public override string ToString() =>
            $"FieldIdleAffect";
    }
}
