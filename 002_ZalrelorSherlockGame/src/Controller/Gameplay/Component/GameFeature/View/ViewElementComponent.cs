/*
 * Game-context component that pairs an int view element id with an isCreated bool. ToString prints
 * both, formatting the bool with ToString().
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View
{
    [Game]
    public class ViewElementComponent : IComponent
    {
        public int viewElementId;
        public bool isCreated;

        public override string ToString() =>
            $"ViewElement{{viewElementId={this.viewElementId}, isCreated={this.isCreated.ToString()}}}";
    }
}
