/*
 * Game-context subtype of IElementLockedComponent that adds no fields of its own.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace
{
    [Game]
    public class TargetLockedComponent : IElementLockedComponent
    {
        public override string ToString() =>
            $"TargetLocked";
    }
}
