using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Replace
{
    /// <summary>
    /// The system that ReplaceElementSystem implements, as the factories return it.
    /// </summary>
    public interface IReplaceElementSystem : IReactiveSystem
    {
    }
}
