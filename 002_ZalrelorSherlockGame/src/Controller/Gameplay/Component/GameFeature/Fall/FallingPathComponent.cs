/*
 * Game-context component that holds an array of FallingPathNode values and an isAdded bool.
 * ToString passes the array and a " -> " separator to LogUtil.Join for logging.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall
{
    [Game]
    public class FallingPathComponent : IComponent
    {
        public bool isAdded;
        public FallingPathNode[] value;

        public override string ToString() => $"FallingPath{{{LogUtil.Join(this.value, " -> ")}}}";
    }
}
