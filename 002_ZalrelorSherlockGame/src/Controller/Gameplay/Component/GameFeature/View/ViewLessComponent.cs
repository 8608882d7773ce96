/*
 * Game-context flag component without fields; its name is its whole log output.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.View
{
    [Game]
    public class ViewLessComponent : IComponent
    {
        public override string ToString() =>
            $"ViewLess";
    }
}
