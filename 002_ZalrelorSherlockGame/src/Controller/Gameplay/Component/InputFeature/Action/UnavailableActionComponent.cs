/*
 * Data-less flag component in the Input context, printed as UnavailableAction.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.InputFeature.Action
{
    [Input]
    public class UnavailableActionComponent : IComponent
    {
        public override string ToString() =>
            $"UnavailableAction";
    }
}
