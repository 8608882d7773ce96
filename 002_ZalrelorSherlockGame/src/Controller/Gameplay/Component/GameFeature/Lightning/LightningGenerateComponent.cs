/*
 * Game-context component with an int count and an int multiplier that defaults to 1. ToString
 * prints both as count= and multiplier= pairs.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Lightning
{
    [Game]
    public class LightningGenerateComponent : IComponent
    {
        public int count;
        public int multiplier = 1;

        public override string ToString() => $"LightningGenerate{{count=" + this.count
            + ", multiplier=" + this.multiplier + "}";
    }
}
