/*
 * State-context component that holds an ElementType and an activate bool. ToString prints both,
 * with no space after the comma.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Build
{
    [State]
    public class BuildElementComponent : IComponent
    {
        public ElementType elementType;
        public bool activate;

        public override string ToString() =>
            $"BuildElement{{elementType={this.elementType},activate={this.activate.ToString()}}}";
    }
}
