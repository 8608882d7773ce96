/*
 * Unique State-context component that holds an IShowLevelGoalsWindowTask. ToString formats it
 * through the GetDefaultStringRepresentation extension from the Support namespace.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State, Unique]
    public class LevelGoalsWindowOpenedComponent : IComponent
    {
        public IShowLevelGoalsWindowTask showTask;

        public override string ToString() =>
            $"LevelGoalsWindowOpened{{showTask={this.showTask.GetDefaultStringRepresentation()}}}";
    }
}
