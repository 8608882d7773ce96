using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.View
{
    /// <summary>
    /// The system that RequestUpdateGameElementViewStateSystem implements, as the factories return it.
    /// </summary>
    public interface IRequestUpdateGameElementViewStateSystem : IReactiveSystem
    {
    }
}
