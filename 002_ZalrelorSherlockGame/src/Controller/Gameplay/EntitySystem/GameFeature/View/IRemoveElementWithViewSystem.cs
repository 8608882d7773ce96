using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.View
{
    /// <summary>
    /// The system that RemoveElementWithViewSystem implements, as the factories return it.
    /// </summary>
    public interface IRemoveElementWithViewSystem : IReactiveSystem
    {
    }
}
