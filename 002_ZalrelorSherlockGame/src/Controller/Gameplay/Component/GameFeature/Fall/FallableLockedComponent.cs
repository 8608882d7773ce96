/*
 * Game-context flag component without fields, whose ToString yields only its name for logs.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall
{
    [Game]
    public class FallableLockedComponent : IComponent
    {
        public override string ToString() => "FallableLocked";
    }
}
