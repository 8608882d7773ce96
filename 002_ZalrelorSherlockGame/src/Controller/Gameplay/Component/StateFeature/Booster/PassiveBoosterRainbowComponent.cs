/*
 * Unique State-context subtype of IPassiveBoosterComponent that has no fields of its own. ToString
 * gives its name.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster
{
    [State, Unique]
    public class PassiveBoosterRainbowComponent : IPassiveBoosterComponent
    {
        public override string ToString() => "PassiveBoosterRainbow";
    }
}
