/*
 * State-context component that derives from IGameStateDataComponent and holds a BoosterType and an
 * isUsed bool. ToString prints the type and the bool, converting the bool with ToString().
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster
{
    [State]
    public class ActiveBoosterComponent : IGameStateDataComponent
    {
        public BoosterType type;
        public bool isUsed;

        public override string ToString() =>
            $"ActiveBooster{{{this.type}, isUsed={this.isUsed.ToString()}}}";
    }
}
