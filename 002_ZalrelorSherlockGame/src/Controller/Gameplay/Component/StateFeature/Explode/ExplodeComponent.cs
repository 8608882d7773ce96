/*
 * State-context component that holds an int radius, an int thickness, an Axis2D axis and a
 * wholeField bool. ToString prints all four, converting the bool with ToString().
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode
{
    [State]
    public class ExplodeComponent : IComponent
    {
        public int radius;
        public int thickness;
        public Axis2D axis;
        public bool wholeField;

        public override string ToString() =>
            $"Explode{{radius={this.radius}, thickness={this.thickness}, axis={this.axis}, wholeField={this.wholeField.ToString()}}}";
    }
}
