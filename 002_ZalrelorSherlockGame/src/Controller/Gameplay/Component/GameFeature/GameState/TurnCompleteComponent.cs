/*
 * Unique Game-context flag without fields, which Entitas exposes as one context-wide switch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState
{
    [Game, Unique]
    public class TurnCompleteComponent : IComponent
    {
        public override string ToString() => $"TurnComplete";
    }
}
