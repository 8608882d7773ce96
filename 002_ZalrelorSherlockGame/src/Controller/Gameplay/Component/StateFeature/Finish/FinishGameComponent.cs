/*
 * Unique State-context component that holds a GameFinishState and an optional leave delegate
 * marked CanBeNull. When the delegate is missing, ToString prints "null" in its place.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Finish
{
    [State, Unique]
    public class FinishGameComponent : IComponent
    {
        public GameFinishState state;
        [CanBeNull] public ILeaveGameDelegate leaveGameDelegate;

        public override string ToString() =>
            $"FinishGame{{state={this.state}, leaveGameDelegate={this.leaveGameDelegate?.ToString() ?? "null"}}}";
    }
}
