/*
 * Game-context component that holds a SuperComboType together with two int ids, a source and a
 * target. ToString prints all three fields.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo
{
    [Game]
    public class SuperComboComponent : IComponent
    {
        public SuperComboType superComboType;
        public int sourceId;
        public int targetId;

        public override string ToString() =>
            $"SuperCombo{{superComboType={this.superComboType}, sourceId={this.sourceId}, targetId={this.targetId}}}";
    }
}
