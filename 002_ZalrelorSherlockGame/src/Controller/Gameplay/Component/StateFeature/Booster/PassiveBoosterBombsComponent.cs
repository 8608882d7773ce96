/*
 * Unique State-context component that derives from IPassiveBoosterComponent and holds one int
 * combo count. ToString prints it as PassiveBoosterBombs{comboCount=N}.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster
{
    [State, Unique]
    public class PassiveBoosterBombsComponent : IPassiveBoosterComponent
    {
        public int comboCount;

        public override string ToString() =>
            $"PassiveBoosterBombs{{comboCount=" + this.comboCount + "}";
    }
}
